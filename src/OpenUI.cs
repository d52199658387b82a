using UnityEngine;
using UnityEngine.SceneManagement;

public class OpenUI : MonoBehaviour
{
    private Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GameObject.Find("DailyPenal").GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void Go(){
        SceneManager.LoadScene("MainScene");
    }
    /// <summary>
    /// Both daily panel actions only play an animation on the Animator found in Start.
    /// </summary>
    public void OpenDaily(){
        anim.Play("daily_appear");
    }
    public void QuitDaily(){
        anim.Play("daily_quit");
    }
}
