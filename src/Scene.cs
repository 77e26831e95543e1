using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every screen. SceneManager calls Initialize when the scene becomes current, Update each
/// frame while it is current, and OnExit when another scene takes its place. The base updates the
/// tap buttons a menu scene adds with _AddTapButton.
/// </summary>
public abstract class Scene
{
    private bool m_bIsInitialized;
    private List<TapButton> m_tapButtons = new List<TapButton>();

    public virtual bool IsInitialized
    {
        get
        {
            return m_bIsInitialized;
        }
    }

    public virtual void Initialize()
    {
        m_bIsInitialized = true;
    }

    /// <summary>
    /// Drops the buttons, so a release that switched scenes also ends the loop in Update.
    /// </summary>
    public virtual void OnExit()
    {
        m_tapButtons.Clear();
        m_bIsInitialized = false;
    }

    public virtual void Update(float deltaTime)
    {
        for(int i = 0; i < m_tapButtons.Count; i++)
        {
            m_tapButtons[i].UpdateButton(deltaTime);
        }
    }

    /// <summary>
    /// A scene is no component, so scenes reach Object.Instantiate through this.
    /// </summary>
    protected static Object Instantiate(Object original)
    {
        return Object.Instantiate(original);
    }

    /// <summary>
    /// Puts a TapButton on the child at path: a press plays the click sound and shows the press, a
    /// release on the button runs onTapEnd.
    /// </summary>
    protected void _AddTapButton(Transform root, string path, Button.TapDelegate onTapEnd)
    {
        TapButton button = root.FindChild(path).gameObject.AddComponent<TapButton>();
        button.Initialize();
        button.SetStartDelegate(delegate
        {
            Main.Instance.SoundManager.PlaySoundOnce(GameSoundManager.GameSoundName.ButtonClick);
            button.OnPress();
        });
        button.SetEndDelegate(onTapEnd);
        m_tapButtons.Add(button);
    }
}
