/*
 * A character-select panel whose four toggles each call a handler. The handler sets the static
 * MainUI.playerName and the portrait, or falls back to Xiaobu with a tip when that character's
 * entry in mainUI.savePlayer.savePlayer is not 1. FixedUpdate keeps the toggles and portrait in
 * step with playerName every physics step, so a name set elsewhere, such as by a loaded save or a
 * fallback, shows here too. Start must run before any handler fires, because it resolves mainUI
 * and the portrait by scene path. Portrait indexes 0 to 3 follow the same order as the savePlayer
 * indexes.
 */
using UnityEngine;
using UnityEngine.UI;

public class FigureUI : MonoBehaviour
{

    private MainUI mainUI;

    private Toggle btn_xiaobu;
    private Toggle btn_dali;
    private Toggle btn_yida;
    private Toggle btn_diaochan;

    private Image playerimage;
    
    private ManagerVars vars;

    void Awake(){
        vars = ManagerVars.GetManagerVars();

    }

    // Start is called before the first frame update
    void Start()
    {
        mainUI = GameObject.Find("Canvas").GetComponent<MainUI>();

        playerimage = GameObject.Find("informationPanel/playerImage").GetComponent<Image>();

        btn_xiaobu = transform.Find("ChoosePlayer/xiaobuToggle").GetComponent<Toggle>();
        // The listener discards isOn, so the handler runs on any value change, including when
        // FixedUpdate switches the toggle on.
        btn_xiaobu.onValueChanged.AddListener(isOn =>
        XiaobuButtonClick());

        btn_dali = transform.Find("ChoosePlayer/daliToggle").GetComponent<Toggle>();
        btn_dali.onValueChanged.AddListener(isOn =>
        DaliButtonClick());


        btn_yida = transform.Find("ChoosePlayer/yidaToggle").GetComponent<Toggle>();
        btn_yida.onValueChanged.AddListener(isOn =>
        YidaButtonClick());

        btn_diaochan = transform.Find("ChoosePlayer/diaochanToggle").GetComponent<Toggle>();
        btn_diaochan.onValueChanged.AddListener(isOn =>
        DiaochanButtonClick());

    }
    
    /// <summary>
    /// Setting isOn fires onValueChanged only when the value actually changes, which then also runs
    /// the matching click handler. A playerName that matches none of the four names changes nothing
    /// here.
    /// </summary>
    void FixedUpdate(){
        if(MainUI.playerName == "Xiaobu"){
            btn_xiaobu.isOn = true;
            playerimage.sprite = vars.player_photograph[0];
        }
        if(MainUI.playerName == "Dali"){
            btn_dali.isOn = true;
            playerimage.sprite = vars.player_photograph[1];
        }
        if(MainUI.playerName == "Yida"){
            btn_yida.isOn = true;
            playerimage.sprite = vars.player_photograph[2];
        }
        if(MainUI.playerName == "Diaochan"){
            btn_diaochan.isOn = true;
            playerimage.sprite = vars.player_photograph[3];
        }
    }

    public  void XiaobuButtonClick(){

        // Both branches select Xiaobu; when index 0 is not owned, the only extra step is the tip.
        if(mainUI.savePlayer.savePlayer[0] == 1){
            MainUI.playerName = "Xiaobu";
            playerimage.sprite = vars.player_photograph[0];
        }
        else
        {
            MainUI.playerName = "Xiaobu";
            playerimage.sprite = vars.player_photograph[0];
            mainUI.SetTip("未获得该角色");
        }
    }

    public   void DaliButtonClick(){
        

        if(mainUI.savePlayer.savePlayer[1] == 1){
            MainUI.playerName = "Dali";
            playerimage.sprite = vars.player_photograph[1];
        }
        else
        {
            // When index 1 is not 1, the selection reverts to Xiaobu with portrait 0, and
            // FixedUpdate then switches the Xiaobu toggle on.
            MainUI.playerName = "Xiaobu";
            playerimage.sprite = vars.player_photograph[0];
            mainUI.SetTip("未获得该角色");
        }
    }

    public void YidaButtonClick(){
        if(mainUI.savePlayer.savePlayer[2] == 1){
            MainUI.playerName = "Yida";
            playerimage.sprite = vars.player_photograph[2];
        }
        else
        {
            MainUI.playerName = "Xiaobu";
            playerimage.sprite = vars.player_photograph[0];
            mainUI.SetTip("未获得该角色");
        }
    }

    public void DiaochanButtonClick(){

        // Index 3 of savePlayer and portrait 3 both belong to Diaochan.
        if(mainUI.savePlayer.savePlayer[3] == 1){
            MainUI.playerName = "Diaochan";
            playerimage.sprite = vars.player_photograph[3];
            mainUI.SetTip("111111");
        }
        else
        {
            MainUI.playerName = "Xiaobu";
            playerimage.sprite = vars.player_photograph[0];
            mainUI.SetTip("未获得该角色");
        }
    }
}
