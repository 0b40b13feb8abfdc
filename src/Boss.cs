/*
 * Makes the boss throw items on a timer. Every spawnTime seconds, Update fires the Throw animation
 * trigger. SapwnItem takes a sucker or an aloe juice from the object pool at the SpawnPos child,
 * plays a whoosh and launches the item in a random direction.
 */
using UnityEngine;

public class Boss : MonoBehaviour
{
    Animator anim;

    Transform spawnItemTrans;


    public float spawnTime;
    /// <summary>
    /// Counts up in Update and resets to 0 after each throw trigger.
    /// </summary>
    float spawnTimer;

    public float maxAngle;
    public float minAngle;

    public float suckerChance;



    private void Start()
    {

        spawnItemTrans = transform.Find("SpawnPos");
        anim = GetComponent<Animator>();
        // The starting chance comes from GameManager, which later raises this field directly as
        // levels pass.
        suckerChance = MonoSingleton<GameManager>.GetInstance().suckerChance;
    }

    // Update is called once per frame
    void Update()
    {
        spawnTimer += Time.deltaTime;
        if(spawnTimer >= spawnTime)
        {
     
            //播放老板拿东西扔
            anim.SetTrigger("Throw");
            spawnTimer = 0;
        }
    }

    public void SapwnItem()
    {
        // Rotates the right vector about Z by a random angle between minAngle and maxAngle
        // degrees, so 90 points straight up.
        Vector3 dir = Quaternion.AngleAxis(Random.Range(minAngle, maxAngle), Vector3.forward) * Vector3.right;

        Item item;
        // Integer roll from 0 to 99; with suckerChance 20, the values 0 to 20 give a sucker, which
        // is 21 rolls in 100.
        if (Random.Range(0, 100) <= suckerChance)
        {
            item = MonoSingleton<ObjectPool>.GetInstance().GetObjectFormPool("sucker", spawnItemTrans.position).
             GetComponent<Item>();

        }
        else
        {
            item = MonoSingleton<ObjectPool>.GetInstance().GetObjectFormPool("aloeJuice", spawnItemTrans.position).
             GetComponent<Item>();
        }
         
    
        SingletonBase<AudioMgr>.GetInstance().PlaySound("快速唰",false);
        item.Init(dir);
    }
}
