/*
 * Controls the catcher. Update reads the joystick's horizontal axis and the W key, checks for
 * ground with a downward ray, sets the animations and facing, and counts down damage immunity;
 * FixedUpdate then writes the velocity and performs a queued jump. Trigger hits decide the
 * outcome: a sucker costs a heart, a juice adds to GameManager's count, and the dog costs a heart
 * only while the player is not immune. Losing the last heart calls GameManager.GameOver.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    Rigidbody2D rb;
    Collider2D coll;
    Animator anim;

    [Header("数值")]
    public float moveSpeed;

    public float jumpForce;

    /// <summary>
    /// Horizontal input from -1 to 1, set in Update and applied in FixedUpdate; it stays 0 while
    /// joy is null.
    /// </summary>
    float move_h;



    [Header("检测相关")]
    public float footRayDis;
    public LayerMask groundLayer;
    public Transform footTrans;
    public bool isCanJump;
    public bool doJump;
    [Header("游戏属性")]
    public int currentHP;

    /// <summary>
    /// False for damageColdTime seconds after a hit; only the dog contact checks it.
    /// </summary>
    public bool isCanGetDamage;
    public float damageColdTime;
    public float damageColdTimer;

    public Joystick joy;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        coll = GetComponent<Collider2D>();
        anim = GetComponent<Animator>();
        footTrans = transform.Find("foot");
        isCanGetDamage = true;

        // The starting scale counts as facing left, and its x-mirror counts as facing right.
        leftScale = transform.localScale;
        rightScale = leftScale;
        rightScale.x = -leftScale.x;
    }

    // Update is called once per frame
    void Update()
    {
  
        if(joy !=null)
        {
            move_h = joy.Horizontal;
        }
        Check();

        // The run animation follows the body's actual speed rather than the raw input, with a 0.1
        // dead zone.
        if(Mathf.Abs(rb.velocity.x) >= 0.1f)
        {
            anim.SetBool("Run", true);
        }
        else
        {
            anim.SetBool("Run", false);
        }

      
        if(isCanGetDamage == false)
        {
            damageColdTimer += Time.deltaTime;
            if(damageColdTimer >= damageColdTime)
            {
                damageColdTimer = 0;
                isCanGetDamage = true; 
            }
        }
        
    }

    private void FixedUpdate()
    {
     
        // Scaled by fixedDeltaTime, so moveSpeed 300 at the default 0.02 s step gives 6 units/s;
        // vertical velocity is kept so gravity and jumps still apply.
        rb.velocity = new Vector2(moveSpeed * move_h * Time.fixedDeltaTime, rb.velocity.y);


  

        // The jump is requested in Update, where the key press is seen, and carried out here in
        // the physics step.
        if (doJump)
        {
            Jump();
        }

        
    }

    /// <summary>
    /// 各种检测逻辑
    /// </summary>
    public void Check()
    {
        //地面检测（射线检测）
        ray = new Ray2D(footTrans.position, Vector3.down);
        // Only colliders on groundLayer within footRayDis below the foot count as ground.
        RaycastHit2D hit = Physics2D.Raycast(ray.origin,ray.direction,footRayDis,groundLayer);

   
        Debug.DrawLine(ray.origin, ray.origin + ray.direction * footRayDis,Color.red);
        if (hit)
        {
            isCanJump = true;
        }
        else
        {
            isCanJump = false;
        }

        // Jumping is allowed only while grounded, and doJump stays set until Jump clears it.
        if (Input.GetKeyDown(KeyCode.W) && isCanJump == true)
        {
            doJump = true;
        }

         anim.SetBool("onGround", isCanJump);


        //翻转的判定

        if(rb.velocity.x >= 0.1f)
        {
            // Moving right uses the mirrored scale; between -0.1 and 0.1 the facing is left
            // unchanged.
            transform.localScale = rightScale;
        }
        else if(rb.velocity.x <= -0.1f)
        {
            transform.localScale = leftScale;
        } 

     
    }
    
    Ray2D ray;
    Vector3 leftScale;
    Vector3 rightScale;

    /// <summary>
    /// 跳跃的逻辑
    /// </summary>
    public void Jump()
    {
        anim.SetTrigger("Jump");
        // Sets the vertical speed directly instead of adding force, so jumpForce 500 gives 10
        // units/s at a 0.02 s step whatever the falling speed was.
        rb.velocity = new Vector2(rb.velocity.x,jumpForce * Time.fixedDeltaTime);
 
        Debug.Log("执行一次跳跃");
        doJump = false;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
      

        if(collision.tag == "Item")
        {

            Debug.Log("123");
            anim.SetTrigger("Eat");
            Item item = collision.GetComponent<Item>();



            // Each outcome plays one of two clips, and Random.Range(0,100) <= 50 picks the first
            // clip on 51 of 100 rolls.
            switch (item.type)
            {
                case Item_Type.sucker:
                    // Suckers cost a heart even during the damage cool-down.
                    GetDamage();
                    //皮搋子的音效
                    if(Random.Range(0,100) <=50)
                    {
                        SingletonBase<AudioMgr>.GetInstance().PlaySound("卧槽", false);
                    }
                    else
                    {
                        SingletonBase<AudioMgr>.GetInstance().PlaySound("皮搋子", false);
                    }
                    break;
                case Item_Type.aloeJuice:
                    // The juice count lives on GameManager so SaveRank can store it, and the panel
                    // is refreshed right away.
                    MonoSingleton<GameManager>.GetInstance().juiceNum++;
                    MonoSingleton<GameManager>.GetInstance().gamePanel.UpdateJuiceNumUI();


                    //芦荟汁的音效
                    if(Random.Range(0,100) <=50)
                    {
                        SingletonBase<AudioMgr>.GetInstance().PlaySound("多少带点臭", false);
                    }
                    else
                    {
                        SingletonBase<AudioMgr>.GetInstance().PlaySound("芦荟汁啊兄弟们", false);
                    }
                    break;
        
            }

            // Every caught item goes back to the pool, whatever its type.
            item.ReturnSelf();

        }

        // Dog contact hurts only while not immune; the trigger fires on entry, so staying on the
        // dog does not repeat the hit.
        if(collision.tag == "Dog" && isCanGetDamage == true)
        {
            //受伤的音效
            if(Random.Range(0,100) <=50)
            {
              SingletonBase<AudioMgr>.GetInstance().PlaySound("这个狗像妖怪", false);
            }
            else
            {
                SingletonBase<AudioMgr>.GetInstance().PlaySound("唉我去海盗狗", false);
            }
            GetDamage();
        }

    }

    //播放受伤动画
    //更新UI
    //更新受伤逻辑
    //是否死亡
    public void GetDamage()
    {
        anim.SetTrigger("GetDamage");
        // Each hit subtracts one with no lower bound, and the heart UI is refreshed before the
        // game-over check.
        currentHP --;
        MonoSingleton<GameManager>.GetInstance().gamePanel.UpdateHeartUI();
        if(currentHP <= 0)
        {
            MonoSingleton<GameManager>.GetInstance().GameOver();
        }

        // Starts the immunity window that Update counts down.
        isCanGetDamage = false;
    }
    
}
