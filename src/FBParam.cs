/*
 * Builds the text fields for a feed post about a finished match from the two players' races and
 * the game mode. Each race becomes a display name, and the headline template and its argument
 * order are chosen from the mode, the winner read from HUDManager.Instance.WinningPlayer, and
 * which side played White Blood Cells. The link, caption, description and picture come from the
 * constants. Fields the constructor never assigns stay empty strings and are exposed as they are
 * through read-only properties.
 */
using UnityEngine;

/// <summary>
/// フェイスブックのパラメータクラス 
/// </summary>
public class FBParam
{
    // リンク先URL
    private readonly string	link			= "http://game.example/immunitiongameofcells";

    // リンク先の画像のキャプション 
    private readonly string linkCaptionFmt		= "Think you can do better?";

    // リンク先の説明文
    private readonly string linkDescription		= "Play as microbes battling against other microbes and reign supreme! Can your white blood cells defend you against invading viruses and bacteria? Can your parasites live long enough to overpower the other microbes?";
    
    // リンク先の説明(結果を見せるときに使う文)
    private readonly string linkNameWinWBC					= "I defeated a wave of {0} with the help of White Blood Cells!";
    /// <summary>
    /// In the invader-vs-invader templates, the first placeholder is the opposing race and the
    /// second is the player's own race.
    /// </summary>
    private readonly string linkNameWinInvaderVsWBC			= "I crushed someone’s Immune System with the help of {0}!";
    private readonly string linkNameWinInvaderVsInvader		= "I shot down a wave of {0} with the help of {1}!";
    private readonly string linkNameLoseWBC					= "My White Blood Cells couldn’t stop the wave of {0} and were defeated!";
    private readonly string linkNameLoseInvaderVsWBC		= "My {0} were overcome by the Immune System!";
    private readonly string linkNameLoseInvaderVsInvader	= "My {0} were shot down by a wave of {1}!";
    
    // リンク先の画像Url
    private readonly string picUrl				= "http://game.example/immunitiongameofcells/facebookicon2.png";

	// ユーザーID (使われていない)
	private string m_userId				= string.Empty;
	/// <summary>
	/// These hold what the properties return; only link, link name, caption, description and
	/// picture are assigned below.
	/// </summary>
	private string m_link				= string.Empty;
	private string m_linkName			= string.Empty;
	private string m_linkCaption		= string.Empty;
	private string m_linkDescription	= string.Empty;
	private string m_picUrl				= string.Empty;
	private string m_mediaSource		= string.Empty;
	private string m_actionName			= string.Empty;
	private string m_actionLink			= string.Empty;
	private string m_reference			= string.Empty;

    /// \brief コンストラクタ 
    /// \param QuestManager.RACE P1Race 
    /// \param QuestManager.RACE P2Race
    /// \param QuestManager.MODE curMode 
    public FBParam( QuestManager.RACE P1Race, QuestManager.RACE P2Race, QuestManager.MODE curMode  )
    {
        // The link is copied from the constant unchanged.
        m_link = link;

        // 文字列保持用
        string P1RaceString = string.Empty;
        // The race strings stay empty if a race matches no case, so its placeholder is filled with
        // nothing.
        string P2RaceString = string.Empty;

        // プレイヤー１国の名前
        switch( P1Race )
        {
            // Player 1's race becomes the plural name used in the headline templates.
            case QuestManager.RACE.WBC:
                P1RaceString = "White Blood Cells";
                break;
            case QuestManager.RACE.BAC:
                P1RaceString = "Bacteria";
                break;
            case QuestManager.RACE.VIR:
                P1RaceString = "Viruses";
                break;
            case QuestManager.RACE.PAR:
                P1RaceString = "Protozoans";
                break;
            default:
                break;
        }
        
        // プレイヤー２国の名前
        switch( P2Race )
        {
            // Player 2's race uses the same mapping.
            case QuestManager.RACE.WBC:
                P2RaceString = "White Blood Cells";
                break;
            case QuestManager.RACE.BAC:
                P2RaceString = "Bacteria";
                break;
            case QuestManager.RACE.VIR:
                P2RaceString = "Viruses";
                break;
            case QuestManager.RACE.PAR:
                P2RaceString = "Protozoans";
                break;
            default:
                break;
        }

        // SetLinkNameをMODEで判別
		switch( curMode )
		{
		    case QuestManager.MODE.SINGLE:
                // The winner is read from the HUD singleton when this object is built. Any value
                // other than 1 or 2 leaves m_linkName empty.
                if( HUDManager.Instance.WinningPlayer == 1 )     // Player1が勝った
				{
                    switch( P1Race )
                    {
                        case QuestManager.RACE.WBC:     // 勝った側がWBC
                            m_linkName = string.Format( linkNameWinWBC, P2RaceString );
                            break;
                        case QuestManager.RACE.BAC:     // 勝った側が侵略者
                        case QuestManager.RACE.VIR:
                        case QuestManager.RACE.PAR:
                            if( P2Race != QuestManager.RACE.WBC )
                            {
                                m_linkName = string.Format( linkNameWinInvaderVsInvader, P2RaceString, P1RaceString );
                            }
                            else
                            {
                                // P1 invaders beating a P2 immune system name only player 1's
                                // race.
                                m_linkName = string.Format( linkNameWinInvaderVsWBC, P1RaceString );
                            }
                            break;
                    }
				}
                else if( HUDManager.Instance.WinningPlayer == 2 )   // Player2が勝った
				{
                    // In SINGLE mode a player 2 win is still worded from player 1's side, as a
                    // loss.
                    switch( P1Race )
                    {
                        case QuestManager.RACE.WBC:     // 負けた側がWBC
                            m_linkName = string.Format( linkNameLoseWBC, P2RaceString );
                            break;
                        case QuestManager.RACE.BAC:     // 負けた側が侵略者
                        case QuestManager.RACE.VIR:
                        case QuestManager.RACE.PAR:
                            if( P2Race != QuestManager.RACE.WBC )
                            {
                                // P1 Protozoans losing to P2 Bacteria gives "My Protozoans were
                                // shot down by a wave of Bacteria!"
                                m_linkName = string.Format( linkNameLoseInvaderVsInvader, P1RaceString, P2RaceString );
                            }
                            else
                            {
                                // P1 invaders losing to P2 White Blood Cells give "My ... were
                                // overcome by the Immune System!" with player 1's race.
                                m_linkName = string.Format( linkNameLoseInvaderVsWBC, P1RaceString );
                            }
                            break;
                    }
				}
		        break;
		    // In PASSPLAY mode the headline always uses the winning side's wording, whichever
		    // player won.
		    case QuestManager.MODE.PASSPLAY:
                if( HUDManager.Instance.WinningPlayer == 1 )     // Player1が勝った
				{
                    switch( P1Race )
                    {
                        case QuestManager.RACE.WBC:     // 勝った側がWBC
                            m_linkName = string.Format( linkNameWinWBC, P2RaceString );
                            break;
                        case QuestManager.RACE.BAC:     // 勝った側が侵略者
                        case QuestManager.RACE.VIR:
                        case QuestManager.RACE.PAR:
                            if( P2Race != QuestManager.RACE.WBC )
                            {
                                m_linkName = string.Format( linkNameWinInvaderVsInvader, P2RaceString, P1RaceString );
                            }
                            else
                            {
                                m_linkName = string.Format( linkNameWinInvaderVsWBC, P1RaceString );
                            }
                            break;
                    }
				}
                else if( HUDManager.Instance.WinningPlayer == 2 )   // Player2が勝った
				{
                    // Here the switch is on player 2's race, because player 2 is the winner.
                    switch( P2Race )
                    {
                        case QuestManager.RACE.WBC:     // 勝った側がWBC
                            m_linkName = string.Format( linkNameWinWBC, P1RaceString );
                            break;
                        case QuestManager.RACE.BAC:     // 勝った側が侵略者
                        case QuestManager.RACE.VIR:
                        case QuestManager.RACE.PAR:
                            if( P1Race != QuestManager.RACE.WBC )
                            {
                                m_linkName = string.Format( linkNameWinInvaderVsInvader, P1RaceString, P2RaceString );
                            }
                            else
                            {
                                // P2 invaders beating a P1 immune system name only player 2's
                                // race.
                                m_linkName = string.Format( linkNameWinInvaderVsWBC, P2RaceString );
                            }
                            break;
                    }
				}
				break;
		    case QuestManager.MODE.MULTI:					// ストーリーモードで使う予定
                // MULTI mode ignores races and the winner and uses a fixed title.
                m_linkName = "Immunition : Game of Cells";
                break;
		    default:
				break;
		}

        // キャプションをフォーマットから作成
        m_linkCaption = string.Format( linkCaptionFmt );

        // 説明文を格納
        m_linkDescription = linkDescription;

        // 画像Urlを格納
        m_picUrl = picUrl;
    }

    //----------------
	// プロパティ
	public string UserId			{ get { return m_userId; } }
	/// <summary>
	/// All properties are read-only views of the fields above; FacebookManager passes each of them
	/// to FB.Feed.
	/// </summary>
	public string Link				{ get { return m_link; } }
	public string LinkName			{ get { return m_linkName; } }
	public string LinkCaption		{ get { return m_linkCaption; } }
	public string LinkDescription	{ get { return m_linkDescription; } }
	public string PicUrl			{ get { return m_picUrl; } }
	public string MediaSource		{ get { return m_mediaSource; } }
	public string ActionName		{ get { return m_actionName; } }
	public string ActionLink		{ get { return m_actionLink; } }
	public string Reference			{ get { return m_reference; } }
}
