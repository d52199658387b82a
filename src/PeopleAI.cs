/*
 * A spawned figure walks toward the other side at 0.8 units per second and is destroyed after 30
 * seconds. The side it starts on sets its facing, direction and draw order.
 */
using UnityEngine;

public class PeopleAI : MonoBehaviour
{
    SpriteRenderer sprite;
    float speed = 0.8f;

    void Start()
    {

        sprite = GetComponentInChildren<SpriteRenderer>();

        // Positive x gets scale 1 and walks left; otherwise the scale is -1 and it walks right,
        // because Update reads only the sign of the scale.
        if(transform.position.x > 0){
            transform.localScale =new Vector3(1, 1, 1);
            sprite.sortingOrder = 1;
        }
        else{
            transform.localScale = new Vector3(-1, 1, 1);
            sprite.sortingOrder = 2;
        }

        Destroy(gameObject, 30);
    }

    // Update is called once per frame
    void Update()
    {
        if(transform.localScale.x > 0 ){
            transform.position -= new Vector3(Time.deltaTime * speed, 0, 0);
        }
        else{
            transform.position += new Vector3(Time.deltaTime * speed, 0, 0);
        }
 
    }
}
