/*
 * Spawns a random figure from vars.main_Figure on a countdown and attaches PeopleAI so it walks
 * and expires. The first spawn comes after 0 to 9 seconds, then one every 30 to 59 seconds.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{

    private ManagerVars vars;

    public int ChoosePeople;//人物选择
    public float GenerateTime;//生成时间

    protected Transform GeneratePoint;
    void Awake()
    {
        vars = ManagerVars.GetManagerVars();

    }
    // Start is called before the first frame update
    void Start()
    {
        GeneratePoint = transform;
        // With int arguments Random.Range excludes the maximum, so this gives a whole number from
        // 0 to 9.
        GenerateTime = Random.Range(0, 10);

    }

    // Update is called once per frame
    void Update()
    {
        GeneratePeople();
    }
    /// <summary>
    /// 生成人物
    /// </summary>
    public void GeneratePeople(){
        GenerateTime -= Time.deltaTime;
        if(GenerateTime <= 0){
            ChoosePeople = Random.Range(0, vars.main_Figure.Count);
            // GeneratePoint is this same transform, so the spawner itself moves to x = 12 or -12
            // and the figure is parented to it. After the first spawn the spawner stays on that
            // side.
            if(transform.position.x > 0){
                GeneratePoint.position = new Vector3(12, -2.4f, 1);
            }
            else{
                GeneratePoint.position = new Vector3(-12, -2.4f ,1); 
            }
            GameObject Figure = Instantiate(vars.main_Figure[ChoosePeople], GeneratePoint);
            Figure.AddComponent<PeopleAI>();
            GenerateTime = Random.Range(30, 60);
        }
    }
}
