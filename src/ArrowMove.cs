/*
 * While aq is set, drops the object along local y, slowing as it falls, and loops it from 0.1 back
 * up to 0.5.
 */
using System;
using UnityEngine;

[Serializable]
public class ArrowMove : MonoBehaviour
{
    public bool aq;

    private float Speed;

    public ArrowMove()
    {
        this.Speed = 0.7f;
    }

    public virtual void Update()
    {
        if (this.aq)
        {
            // Speed scales with height: 0.8 units/s at y=0.5, only 0.24 at y=0.1.
            Speed = 0.1f + transform.localPosition.y * 1.4f;
            Vector3 position = transform.localPosition;
            position.y = transform.localPosition.y - Speed * Time.deltaTime;
            transform.localPosition = position;
            if (transform.localPosition.y <= 0.1f)
            {
                position = transform.localPosition;
                position.y = 0.5f;
                transform.localPosition = position;
            }
        }
    }
}
