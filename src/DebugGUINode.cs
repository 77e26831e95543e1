/*
 * Holds a tree of debug menu nodes and draws one node at a time inside a debug window. Each node
 * has named child nodes and a list of items: plain labels plus bool, int and float tweakers.
 * Children are found or created by name, and tweakers are found or created by label, so callers
 * can register the same tree on every GUI frame without it growing. The first registration stores
 * the caller's value, and each later call copies the stored, possibly edited, value back through
 * the ref argument. DebugGUI reads and writes DebugManager's current node to move between nodes.
 * Dispose detaches a whole subtree from its parent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// デバッグメニューをツリー構造で保持しているクラス
/// </summary>
public class DebugGUINode : IDisposable
{
    // 親・子ノード.
    private DebugGUINode m_parentNode = null;
    /// <summary>
    /// The name is the key that _CreateChild and RemoveChild use to match siblings.
    /// </summary>
    private string m_name = null;
    private List<DebugGUINode> m_childrenNodes = new List<DebugGUINode>();

    // アイテム
    private List<DebugGUIItem> m_itemList = new List<DebugGUIItem>();

    /// <summary>
    /// Window-local layout: child buttons start at y 50 and step down by 30. Item rows start below
    /// the last child button and step by 40.
    /// </summary>
    private Rect m_debugButtonRect = new Rect(10, 50, 150, 30);
    private Rect m_backButtonRect = new Rect(10, 20, 100, 25);
    /// <summary>
    /// The label uses one 150-wide column, and the value control starts one column to the right.
    /// </summary>
    private Rect m_itemBaseRect = new Rect( 10, 50, 150, 40 );

    //--------------------------
    // コンストラクタ
    public DebugGUINode( string name )
    {
        // A node made here has no parent, so it draws no Back button until SetParentNode gives it
        // one.
        m_name = name;
    }

    // 子ノードを作る.
    public static DebugGUINode CreateChildNode( DebugGUINode parent, string name )
    {
        return parent._CreateChild( name );
    }
    public static DebugGUINode CreateChildNode(string name)
    {
        // This dereferences DebugManager.RootNode directly, so the root must already exist;
        // DebugManager creates it the first time the window opens.
        return DebugManager.RootNode._CreateChild(name);
    }
    public DebugGUINode _CreateChild( string name )
    {
        DebugGUINode child = new DebugGUINode( name );
        // If a sibling already has this name, the node built above is dropped and the existing one
        // is returned with its items and children. Repeated calls therefore return the same node.
        if (m_childrenNodes.Find( x => x.Name == name ) == null)
        {
            child.SetParentNode( this );
            m_childrenNodes.Add( child );
        }
        else
        {
            child = m_childrenNodes.Find(x => x.Name == name);
        }
        return child;
    }
    private void SetParentNode( DebugGUINode parent )
    {
        // A null parent leaves any existing parent in place.
        if( parent != null )
        {
             m_parentNode = parent;   
        }
    }

    //--------------------
    // ラベル
    public void AddLabel( string label )
    {
        DebugGUIItem item = new DebugGUIItem( label );
        // Identical label text is stored once, so re-adding it every frame is harmless.
        if (m_itemList.Find( x => x.Label == label ) == null )
        {
            m_itemList.Add( item );
        }
    }
    // bool 値調整
    public void AddBoolTweaker( string label, ref bool boolean )
    {
        // Only the first call with a label stores the passed value. Later calls overwrite the
        // caller's variable with the stored value, which the True/False button may have flipped.
        DebugGUIItem item = new DebugGUIItem( label, boolean );
        if (m_itemList.Find( x => x.Label == label ) == null )
        {
            m_itemList.Add(item);

        }
        else
        {
            item = m_itemList.Find( x => x.Label == label );
            boolean = item.BoolValue;
        }
    }
    // Int値調整
    public void AddIntTweaker( string label, ref int intValue, int min, int max )
    {
        DebugGUIItem item = new DebugGUIItem( label, intValue, min, max );
        // When the label already exists, min and max are ignored here; the bounds from the first
        // registration stay in force.
        if (m_itemList.Find( x => x.Label == label ) == null )
        {
            m_itemList.Add(item);
        }
        else
        {
            item = m_itemList.Find( x => x.Label == label );
            intValue = item.IntValue;
        }
    }
    // Float値調整
    public void AddFloatTweaker( string label, ref float floatValue, float min, float max )
    {
        DebugGUIItem item = new DebugGUIItem( label, floatValue, min, max );
        if (m_itemList.Find( x => x.Label == label ) == null )
        {
            m_itemList.Add(item);
        }
        else
        {
            item = m_itemList.Find( x => x.Label == label );
            floatValue = item.FloatValue;
        }
    }
    //--------------------
    // デバッグウィンドウの描画
    public void DebugGUI( int windowID )
    {
        // Only the root has no parent, so only the root lacks a Back button.
        if (m_parentNode != null)
        {
            if (( GUI.Button(m_backButtonRect, "Back") ))
            {
                DebugManager.SetCurrent( m_parentNode );
            }
        }
        for (int i = 0; i < m_childrenNodes.Count; i++)
        {
            // Child buttons stack down by index, e.g. the third child (i = 2) sits at y = 50 + 2 *
            // 30 = 110.
            if (( GUI.Button( new Rect() {
            x = m_debugButtonRect.x,
            y = m_debugButtonRect.y + i * 30,
            width = m_debugButtonRect.width,
            height = m_debugButtonRect.height
            }, m_childrenNodes[i].Name) ))
            {
                // This only changes which node DebugManager passes to GUI.Window; the rest of this
                // node still draws in this call.
                DebugManager.SetCurrent( m_childrenNodes[i] );
            }
        }
        // tweaker系の表示
        for (int i = 0; i < m_itemList.Count; i++)
        {
            Rect itemRect = new Rect();
            itemRect.x = m_itemBaseRect.x;
            // Items are pushed below the child buttons, e.g. two children and i = 1 give y = 50 +
            // 2 * 30 + 1 * 40 = 150.
            itemRect.y = m_itemBaseRect.y + m_childrenNodes.Count * 30;
            itemRect.width = m_itemBaseRect.width;
            itemRect.height = m_itemBaseRect.height;

            // Every item, label or not, is offset by index * 40.
            itemRect.y = itemRect.y + i * 40;

            // 表示名.
            GUI.Label(itemRect, m_itemList[i].Label);
            // 横を幅を変更
            itemRect.x = itemRect.x + m_itemBaseRect.width;

            string tempValueString = string.Empty;
            char tempChar = ' ';
            // ボタンの名称はUnityデフォルトの機能を使用するのでデータ格納は行わない
            switch (m_itemList[i].Type)
            {
                // "True"/"False"ボタン
                case DebugGUIItem.ItemType.BOOLEAN:
                    // The button shows the current state, and clicking it stores the opposite
                    // value.
                    if (m_itemList[i].BoolValue)
                    {
                        if (( GUI.Button(itemRect, "True") ))
                        {
                            m_itemList[i].BoolValue = false;
                        }
                    }
                    else
                    {
                        if (( GUI.Button(itemRect, "False") ))
                        {
                            m_itemList[i].BoolValue = true;
                        }
                    }
                    break;
                // The text is rebuilt from the stored int every frame, so an edit survives only if
                // it parses and is stored below.
                case DebugGUIItem.ItemType.INT:
                    // ２マス分つかう.
                    itemRect.width = itemRect.width + m_itemBaseRect.width;
                    // 文字のままのを取得.
                    tempValueString = m_itemList[i].IntValue.ToString();
                    // 次に押されたキーの数字は全て削除できちゃうので変にキー名抽出が面倒だから仕方がなく一個ずつ数字が入力できるようにした。
                    // 一番は、自作エディター作って部品で管理するのが楽だし、Editor上で調整できるのがいい。
                    tempChar = Event.current.character;
                    // A typed character outside '0' to '9' is replaced with '\0' in the event
                    // before TextField handles it, so typing inserts only digits.
                    if (tempChar < '0' || tempChar > '9')
                    {
                        Event.current.character = '\0';
                    }
                    // ユーザーからの数値読み込む
                    tempValueString = GUI.TextField( itemRect, tempValueString );
                    int tempValue;
                    // Text that does not parse, such as an empty field after deleting every digit,
                    // keeps the previous stored value.
                    if (!int.TryParse( tempValueString, out tempValue ))
                    {
                        tempValue = m_itemList[i].IntValue;
                    }
                    // 最大値・最小値制限.
                    if (tempValue > m_itemList[i].IntMax)
                    {
                        // Out-of-range values are clamped, e.g. with bounds 10 to 1000, typing
                        // 5000 stores 1000.
                        tempValue = m_itemList[i].IntMax;
                    }
                    else if (tempValue < m_itemList[i].IntMin)
                    {
                        // With the same bounds, a value of 5 is raised to 10.
                        tempValue = m_itemList[i].IntMin;
                    }
                    

                    // 結果を格納(Editor側で無理やり最大値・最小値は変えてくるかも知れないから毎回代入してる)
                    m_itemList[i].IntValue = tempValue;
                    break;
                // The float is shown with four decimals, e.g. 123.12 shows as "123.1200". The text
                // is rebuilt from the stored value each frame, like the int case.
                case DebugGUIItem.ItemType.FLOAT:
                    // ２マス分つかう.
                    itemRect.width = itemRect.width + m_itemBaseRect.width;
                    // 文字のままのを取得.
                    tempValueString = (m_itemList[i].FloatValue).ToString("0.0000");

                    // keyの値を取得してみる
                    if (Event.current.isKey)
                    {
                        // 小数点が押されたときは小数点をかける
                        if (Event.current.keyCode == KeyCode.Period)
                        {
                            // On a Period key event, ".0" is appended to the text before the field
                            // draws.
                            tempValueString += ".0";
                        }
                        // それ以外は、数字以外を消す.
                        else
                        {
                            // 次に押されたキーの数字は全て削除できちゃうので変にキー名抽出が面倒だから仕方がなく一個ずつ数字が入力できるようにした。
                            // 一番は、自作エディター作って部品で管理するのが楽だし、Editor上で調整できるのがいい。
                            tempChar = Event.current.character;
                            // For other key events, the same digit-only filter as the int case is
                            // applied.
                            if (tempChar < '0' || tempChar > '9')
                            {
                                Event.current.character = '\0';
                            }
                        }
                    }

                    // ユーザーからの数値読み込む
                    tempValueString = GUI.TextField( itemRect, tempValueString );
                    float tempValueF;
                    // Text that does not parse keeps the previous float value.
                    if (!float.TryParse( tempValueString, out tempValueF ))
                    {
                        tempValueF = m_itemList[i].FloatValue;
                    }
                    // 最大値・最小値制限.
                    if (tempValueF > m_itemList[i].FloatMax)
                    {
                        // With bounds 1.0 to 150.0, a parsed 200.0 is stored as 150.0.
                        tempValueF = m_itemList[i].FloatMax;
                    }
                    else if (tempValueF < m_itemList[i].FloatMin)
                    {
                        // With the same bounds, a parsed 0.5 is stored as 1.0.
                        tempValueF = m_itemList[i].FloatMin;
                    }
                    
                    
                    // 結果を格納(Editor側で無理やり最大値・最小値は変えてくるかも知れないから毎回代入してる)
                    m_itemList[i].FloatValue = tempValueF;
                    break;
            }
        }


    }
    //--------------------
    // このクラスが削除しようと呼ばれたとき.
    public void Dispose()
    {
        // The loop runs over a copy because each child's Dispose calls RemoveChild on this node.
        // Enumerating m_childrenNodes itself while it shrinks would throw
        // InvalidOperationException.
        foreach (var child in m_childrenNodes.ToArray())
        {
            child.Dispose();
        }
        // 親が存在するならば、親からも削除しておく.
        if (m_parentNode != null)
        {
            // The node is removed from its parent by name, which _CreateChild keeps unique among
            // siblings, before the link is cleared.
            m_parentNode.RemoveChild( m_name );
            m_parentNode = null;
        }

    }
    // 子供削除
    public void RemoveChild(string name)
    {
        // The list is matched by name; _CreateChild keeps sibling names unique.
        for( int i = 0; i < m_childrenNodes.Count; i++ )
        {
            if (m_childrenNodes[i].Name == name)
            {
                m_childrenNodes.RemoveAt(i);
            }
        }
    }
    //--------------------------
    public List<DebugGUINode> ChildrenNodes { get { return m_childrenNodes; } }
    /// <summary>
    /// This is the lookup key used for child matching and the text of this node's button in its
    /// parent.
    /// </summary>
    public string Name { get { return m_name; } }
}
//--------------------------
//--------------------------
//--------------------------
//--------------------------
