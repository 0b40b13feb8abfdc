/*
 * Pushes the object once along a given direction with a random force, then spins it every frame
 * and returns it to the ObjectPool singleton, keyed by its type name, when it falls to y -10.
 */
using UnityEngine;

/// <summary>
///  目标物体需要继承Item关键词
/// </summary>
public class Item : MonoBehaviour, IReusable
{
    private Collider2D coll;

    private Rigidbody2D rb;

    public Item_Type type;

    #region 该区域需要些在那些继承item的子类中,不需要修改item类
    public float maxForce;
    public float minForce;
    public float rotateSpeed;
    public int score;

    #endregion

    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    /// <summary>
    /// 参数要求是范围在0.4到0.6之间的向量z坐标一定为0
    /// </summary>
    public void Init(Vector3 dir)
    {
        float force = Random.Range(minForce, maxForce);

        // Awake must run first, because rb is only assigned there.
        rb.AddForce(dir * force);
    }

    void Start()
    {
    }

    void Update()
    {
        transform.Rotate(Vector3.forward * rotateSpeed * Time.deltaTime);

        //检测物体是否已经超出底部，如果是，自动使用对象池回收self
        if (transform.position.y <= -10)
        {
            ReturnSelf();
        }
    }

    #region 回收机制
    public void ReturnSelf()
    {
        // The key is the enum name, so the pool must use that same string for this object.
        MonoSingleton<ObjectPool>.GetInstance().ReturnObjectToPool(type.ToString(), gameObject);

        Debug.Log(type.ToString());
    }

    public void OnSpawn()
    {

    }

    public void OnUnSpawn()
    {

    }
    #endregion
}
