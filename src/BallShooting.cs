using UnityEngine;

/// <summary>
/// Fires the tank's balls: the Fire button sets isPressed, and the next frame launches one ball
/// from the muzzle.
/// </summary>
public class BallShooting : MonoBehaviour
{
    public static BallShooting data;

    public bool isPressed;

    public GameObject Ball;
    public Transform Muzzle;
    public float Speed;

    void Awake()
    {
        data = this;
    }

    public void Fire()
    {
        isPressed = true;
    }

    void Update()
    {
        if (isPressed)
        {
            isPressed = false;
            GameObject ball = Instantiate(Ball, Muzzle.position, Muzzle.rotation);
            ball.GetComponent<Rigidbody>().velocity = Muzzle.forward * Speed;
        }
    }
}
