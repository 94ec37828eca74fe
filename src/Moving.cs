/*
 * Slides the object toward a target position each frame at a fixed speed and snaps onto it once
 * within 0.01 units.
 */
using UnityEngine;

public class Moving : MonoBehaviour
{
    public Vector3 targetPos;
    public float speed = 10f;

    public void Init(Vector3 target) {
        targetPos = target;
    }

    void Update() {
        transform.position = Vector3.MoveTowards(transform.position, targetPos, speed * Time.deltaTime);
        
        if(Vector3.Distance(transform.position, targetPos) < 0.01f) {
            transform.position = targetPos;
        }
    }
}
