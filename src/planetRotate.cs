using UnityEngine;

public class planetRotate : MonoBehaviour
{
    public int rotateFactorZ;
    public float rotateFactorY;
    public float rotateFactorX;
    public float speed = 0.1f;
  
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
       
        // Rotation is in degrees per second, each axis factor multiplied by speed.
        transform.Rotate(rotateFactorX * speed * Time.deltaTime, rotateFactorY * speed * Time.deltaTime, rotateFactorZ * speed * Time.deltaTime);
    }

    
}
