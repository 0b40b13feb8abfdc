/*
 * Walks the dog back and forth at its current height. It heads toward a random x between minXpos
 * and maxXpos, and on arriving within 0.1 units it picks a new target and flips to face it.
 */
using UnityEngine;

public class Dog : MonoBehaviour
{

    public float moveSpeed;
    public float resTime;

    Vector3 targetPos;

    public float maxXpos;
    public float minXpos;
    void Start()
    {
        targetPos = GetNextPos();
        SwitchDir();

    }

    // Update is called once per frame
    void Update()
    {
     

        Vector3 dir = (transform.position - targetPos).normalized;
  
        // Negating dir gives the direction from the dog toward the target.
        transform.Translate(-dir * Mathf.Min(moveSpeed * Time.deltaTime, Vector3.Distance(transform.position, targetPos)));
        if(Vector3.Distance(transform.position, targetPos) <= 0.1f)
        {
      
            targetPos = GetNextPos();
            SwitchDir();
        }
    }

    public Vector2 GetNextPos()
    {
        // The result is stored in a Vector3 field, so z becomes 0.
        return new Vector2(Random.Range(minXpos, maxXpos), transform.position.y);
    }

    public void SwitchDir()
    {
        if(targetPos.x > transform.position.x)
        {
            // A target to the right gets x scale -1; an equal x leaves the scale as it is.
            transform.localScale = new Vector3(-1, 1, 1);
            
        }
        else if(targetPos.x < transform.position.x)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
    }

  
}
