/*
 * A MonoBehaviour that draws an Open/Close toggle button and, while the window is open, the debug
 * window for the current DebugGUINode. The root and current node are static and are shared with
 * DebugGUINode through RootNode and SetCurrent. Every OnGUI pass while open re-registers a sample
 * tree whose float, int and bool tweakers write their edited values back into this component's
 * test fields. The root is created lazily after the registration check, so the tree is first
 * filled on the frame after the window first opens.
 */
using UnityEngine;

// デバッグメニュー用.
public class DebugManager : MonoBehaviour
{
    /// <summary>
    /// Static, so every DebugManager instance and every DebugGUINode sees one shared tree.
    /// </summary>
    private static DebugGUINode m_rootNode = null;

    private const float BASE_HEIGHT = 960.0f;
    private const float BASE_WIDTH = 640.0f;

    // デバッグメニューの状態.
    private bool m_windowOpen = false;

    // ボタン名称.
    private const string DEBUG_MENU_OPEN = "Open Debug";
    private const string DEBUG_MENU_CLOSE = "Close Debug";
    private const string DEBUG_WINDOW_NAME = "Debug Window";
    /// <summary>
    /// The same ID is passed to GUI.Window on every frame the window draws.
    /// </summary>
    private const int DEBUG_WINDOW_ID = 0;

    // 現在表示中のノード.
    private static DebugGUINode m_currentNode;

    // デバッグメニュー開閉ボタン表示位置
    private Rect m_debugButtonRect = new Rect( 10.0f, 10.0f, 100.0f, 50.0f );
    // デバッグウィンドウ表示位置

    private Rect m_debugWindowRect = new Rect( 10.0f, 70.0f, (Screen.width - 20.0f), (Screen.height - 80.0f) );

    // テスト用だから消しても良い物
    float testFloat = 123.12f;
    /// <summary>
    /// These fields are passed by ref to the sample tweakers, so each frame they receive the values
    /// edited in the window.
    /// </summary>
    int testInt = 12;
    bool testBool = true;

    //---------------------
    void Update()
    {
    }
    // 毎回おされる
    void OnGUI()
    {
        // Nothing below runs while the window is closed; only the Open button is drawn.
        if (m_windowOpen)
        {
            // デバッガーの項目作成.
            if (m_rootNode != null)
            {
                // ツリーの書き方.
                DebugGUINode applicationNode = DebugGUINode.CreateChildNode( "application" );
                // Each call finds the node created on an earlier frame, so re-running this block
                // every frame builds the tree only once.
                DebugGUINode childNode1 = DebugGUINode.CreateChildNode( applicationNode, "gameConfig" );
                // ボタンラベル
                childNode1.AddLabel( "tweakers under node buttons" );
                DebugGUINode childNode2 = DebugGUINode.CreateChildNode( childNode1, "tweaker tests" );
                // ウィンドウに表示するテキスト
                childNode2.AddLabel( "label test" );
                // フロートの調整クラス
                childNode2.AddFloatTweaker( "float test",
                                            ref testFloat,
                                            1.0f, 150.0f );
                // intの調整クラス
                childNode2.AddIntTweaker( "int test",
                                          ref testInt,
                                          10, 1000 );
                // boolの調整クラス
                childNode2.AddBoolTweaker( "bool test",
                                           ref testBool );
                // というように
                DebugGUINode childNode3 = DebugGUINode.CreateChildNode( childNode1, "other test" );
                // The label goes to a sibling of "tweaker tests" under "gameConfig".
                childNode3.AddLabel( "other node works too" );
            }
            // 現在のノードがないならば.
            if (m_currentNode == null)
            {
                // The root is created only when no current node exists, on the first frame the
                // window opens.
                if (m_rootNode == null)
                {
                    m_rootNode = new DebugGUINode( "Root Node" );
                }
                // ルートノードに設定
                m_currentNode = m_rootNode;
            }

            // ウィンドウ有効かー
            if (m_currentNode != null)
            {
                // GUI.Window calls the current node's DebugGUI to draw the window contents.
                GUI.Window(DEBUG_WINDOW_ID,
                           m_debugWindowRect,
                           m_currentNode.DebugGUI,
                           DEBUG_WINDOW_NAME);
            }
            // デバッグ表示モードの"Close Debug"ボタン.
            if (GUI.Button(m_debugButtonRect, DEBUG_MENU_CLOSE))
            {
                // Closing does not reset the current node, so reopening shows the same node.
                m_windowOpen = false;
            }
        }
        else
        {
            // デバッグ表示モードの"Open Debug"ボタン.
            if (GUI.Button(m_debugButtonRect, DEBUG_MENU_OPEN))
            {
                // The window and the sample tree start drawing on the next OnGUI call.
                m_windowOpen = true;
            }
        }
    }
    //-----------------
    public static void SetCurrent( DebugGUINode node )
    {
        // DebugGUINode calls this from its Back and child buttons to navigate the tree.
        m_currentNode = node;
    }
    //-----------------
    public static DebugGUINode RootNode { get { return m_rootNode; } }

}
