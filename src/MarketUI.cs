/*
 * The shop panel offers a paid wheel spin with a random gold outcome and character purchases that
 * mark ownership in mainUI.savePlayer. Both change mainUI.gold directly, and purchases are saved
 * through MainUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class MarketUI : MonoBehaviour
{
    
    private Button turntableBtn;
    private Rigidbody2D turntable;
    private Text turntableText;


    private MainUI mainUI;

    void Start(){
        mainUI = GameObject.Find("Canvas").GetComponent<MainUI>();
        turntableBtn = GameObject.Find("turntablePanel/turntableButton").GetComponent<Button>();
        turntable = GameObject.Find("turntablePanel/turntable").GetComponent<Rigidbody2D>();
        turntableText = GameObject.Find("turntablePanel/Text").GetComponent<Text>();

    }

    void Update(){

    }

    public void TurnTable(){

        // A spin costs 10 gold up front; with less than 10, it shows a message and returns before
        // the wheel turns.
        if(mainUI.gold >= 10){
            mainUI.gold -= 10;
        }
        else
        {
            turntableText.text = "金币不足";
            return;
        }
        turntable.AddTorque(200);
        // num runs from 1 to 100. The bands are: 1-9 loses 20, 10-29 loses 10, 30-49 gains 15,
        // 50-79 gains 25, 80-89 gains 50, and 90-100 gives nothing. For example, num 55 nets +15
        // after the 10-gold cost.
        int num = Random.Range(1, 101);
        
        if(num >= 1 && num < 10){
            turntableText.text = "远离赌博珍爱生命，金币-20";
            mainUI.gold -= 20;
            return;
        }
        if(num >= 10 && num < 30){
            turntableText.text = "弹一闪！金币-10";
            mainUI.gold -= 10;
            return;
        }
        if(num >= 30 && num < 50){
            turntableText.text = "咸菜后援团！金币+15";
            mainUI.gold += 15;
            return;
        }
        if(num >= 50 && num < 80){
            turntableText.text = "肾宝味道好极了！金币+25";
            mainUI.gold += 25;
            return;
        }
        if(num >= 80 && num < 90){
            turntableText.text = "找到了张伟私房钱！金币+50";
            mainUI.gold += 50;
            return;
        }
        turntableText.text = "谢谢惠顾";
    } 

    /// <summary>
    /// n indexes savePlayer in the same order FigureUI uses, and num is the price. If the character
    /// is already owned or gold is short, everything stays unchanged.
    /// </summary>
    public void Market(int n,int num){
        if(mainUI.savePlayer.savePlayer[n] == 1){
            mainUI.SetTip("已拥有该角色");
            return;
        }
        if(mainUI.gold < num){
            mainUI.SetTip("金币不足");
            return;
        }
        mainUI.gold -= num;
        mainUI.savePlayer.savePlayer[n] = 1;
        mainUI.SetTip("购买角色成功");
        // Ownership and the lowered gold are both saved at once.
        mainUI.ForeverSave("savePlayer");
        mainUI.MainSave();
    }

    /// <summary>
    /// Cargo1 to Cargo3 buy indexes 1 to 3 for 20, 50 and 100 gold; index 0 is not sold here.
    /// </summary>
    public void Cargo1(){
        Market(1,20);
    }

    public void Cargo2(){
        Market(2,50);
    }

    public void Cargo3(){
        Market(3,100);
    }
}
