// Stand-ins for the outside scripts that src/ uses: TextMeshPro's label, the asset-store colour
// picker, the arcade vehicle controller and the first-person controller. Written from their callers.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text;
    }
}

/// <summary>The colour picker's current colour, set by the player (the host).</summary>
public class FlexibleColorPicker : MonoBehaviour
{
    public Color color;
}

namespace AVC
{
    /// <summary>While enabled, W/S drive the car along its forward and A/D turn it.</summary>
    public class ArcadeVehicleController : MonoBehaviour
    {
        public float speed = 10f;
        public float turnSpeed = 90f;

        void Update()
        {
            transform.Rotate(Vector3.up, FirstPersonController.Axis(KeyCode.D, KeyCode.A) * turnSpeed * Time.deltaTime);
            transform.position = transform.position + transform.forward * (FirstPersonController.Axis(KeyCode.W, KeyCode.S) * speed * Time.deltaTime);
        }
    }
}

/// <summary>While enabled, W/A/S/D walk the player at walkSpeed; isGrounded comes from a short ray down.</summary>
public class FirstPersonController : MonoBehaviour
{
    public float walkSpeed = 4f;
    public bool isGrounded;

    internal static float Axis(KeyCode plus, KeyCode minus) => (Input.GetKey(plus) ? 1 : 0) - (Input.GetKey(minus) ? 1 : 0);

    void Update()
    {
        Vector3 right = transform.rotation * new Vector3(1, 0, 0);
        Vector3 move = transform.forward * Axis(KeyCode.W, KeyCode.S) + right * Axis(KeyCode.D, KeyCode.A);
        transform.position = transform.position + move * (walkSpeed * Time.deltaTime);
        isGrounded = Physics.Raycast(transform.position + Vector3.up * .1f, new Vector3(0, -1, 0), out _, .2f, ~0);
    }
}
