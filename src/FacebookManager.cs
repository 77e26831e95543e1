/*
 * A scene singleton Manager that posts a match result to the Facebook feed through the FB SDK.
 * Initialize calls FB.Init. Post builds an FBParam and then starts an asynchronous chain: log in
 * if needed, query the permissions, then post with FB.Feed only if the permission response
 * mentions email. m_param is set by Post and read later in _PublishPost, so a second Post before
 * the chain finishes replaces the content that will be posted.
 */
using System;
using UnityEngine;

//-------------------
//FaceBook連携実装時メモ
//-------------------
//FaceBook対応は
//・SDKが，AppIDが必要なのでAppIDを取得 ＝申請が必要
//・プラットフォームの終了状態で手間がかかっている ためSDKの破壊的な更新が多い
//・Windows8.1対応のSDKが不明
//iOS対応
//PlayerSetting Target iOSVersionを 5.xに

// お気に入り
//-------------------
//・左メニューに追加可能

/// <summary>
/// フェイスブックに投稿するマネージャー
/// </summary>
public class FacebookManager : Manager 
{
	//fbのパラメータ情報
	private FBParam m_param			= null;

	//-----------------
	// シングルトン
	public static FacebookManager s_manager = null;
	/// <summary>
	/// Instance is null before Awake and after OnDestroy.
	/// </summary>
	public static FacebookManager Instance { get { return s_manager; } }

	//-----------------
	// 初期化
	void Awake()
	{
		// The most recently woken instance becomes the singleton.
		s_manager = this;
	}
	void OnDestroy()
	{
		s_manager = null;
	}


	//-----------------
	// FacebookManagerの初期化関数	
	public override void Initialize()
	{
        // Facebookの初期化
        _InitializeFacebook();
	}

	//-----------------
	// Facebook投稿
	public void Post( QuestManager.RACE P1Race, QuestManager.RACE P2Race, QuestManager.MODE curMode )
	{
        // 渡されたURLとか画像とか
		m_param = new FBParam( P1Race, P2Race, curMode );
        
        // 投稿してみる
		_TryLogin();
	}


	//-----------------
	// 初期化完了したかどうか
	public override bool HasInitialized()
	{
		// This reports true at once, without waiting for InitializeCallback.
		return true;
	}

	//-----------------------
	//-----------------------
    //Facebook関連

    /// <summary>
    /// Facebookの初期化  
    /// </summary>
    private void _InitializeFacebook()
    {
        // Facebookのサーバーと連携を取りEditor側にある「FB.AppId」を検索する
        FB.Init(InitializeCallback,
                FacebookDialogCallback);
    }
    /// <summary>
    /// Facebook「FB.Init」から呼ばれる初期化完了時に呼ばれる
    /// </summary>
    private void InitializeCallback()
    {
    }
    /// <summary>
    /// Facebook「FB.Init」から呼ばれるゲーム画面が隠れる・表示されるときに呼ばれる
    /// </summary>
    private void FacebookDialogCallback(bool isGameShown)
    {
        // FB.Init reports whether the game is shown or hidden; this only logs the state.
        if (isGameShown)
        {
            Debug.Log("Game is shown");
        }
        else
        {
            Debug.Log("Game is hidden");
        }
    }

    /// <summary>
    /// Facebookにログインを試みる  
    // 初回はログイン成功 二回目以降はパーミッションの確認 
    /// </summary>
    private void _TryLogin()
    {
        // ここで出来る内容を増やしたい場合は
        // 引数を変更する
        // ex) FB.Login("email"); とすると

        // ユーザーログインのチェック
        if (FB.IsLoggedIn)
        {
            // ログイン済み
            // パーミッションのチェック
            FB.API("/me/permissions", Facebook.HttpMethod.GET, CheckAndPostCallback, null);
        }
        else
        {
            // ログインしていない
            FB.Login("email", LoginCallback);
        }
    }
    //-----------------------
    /// <summary>
    /// Facebookのログイン完了時に呼ばれる
    /// </summary>
    private void LoginCallback(FBResult result)
    {
        // On a login error the Facebook mobile page is opened in the browser, and the permission
        // check and post are skipped.
        if (!String.IsNullOrEmpty(result.Error))
        {
            Application.OpenURL("http://www.facebook.com/mobile/");
            return;
        }

        // パーミッションのチェック
        FB.API("/me/permissions", Facebook.HttpMethod.GET, CheckAndPostCallback, null);
    }

    //-----------------------
    // もし投稿しても良ければ投稿しようとする.
    private void CheckAndPostCallback(FBResult result)
    {
        // パーミッションの中にemailがあるかチェック
        if (result.Text.Contains("email"))
        {
            // This is a substring test on the raw response text. Without a match nothing is posted
            // and nothing is reported.
            _PublishPost();
        }
    }
    private void _PublishPost()
    {
        // Every post field comes from m_param, and the fields FBParam never sets are sent as empty
        // strings. The argument before the callback is null.
        FB.Feed(m_param.UserId,
                m_param.Link,
                m_param.LinkName,
                m_param.LinkCaption,
                m_param.LinkDescription,
                m_param.PicUrl,
                m_param.MediaSource,
                m_param.ActionName,
                m_param.ActionLink,
                m_param.Reference,
                null,
                PublishCallback
                );
    }
    //-----------------------
    /// <summary>
    /// Facebookの投稿完了時に呼ばれる
    /// </summary>
    private void PublishCallback(FBResult result)
    {
        // Errors end the chain silently.
        if (!String.IsNullOrEmpty(result.Error))
        {
            return;
        }

        // キャンセルされたとき
        if (result.Text.Contains("cancelled"))
        {
            // A response containing "cancelled" also returns silently; a successful post needs no
            // further steps.
            return;
        }
    }


	//-----------------------
	//-----------------------

}
