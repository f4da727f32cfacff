/*
 * Spins its object around one local axis at rotateSpeed degrees per second, using unscaled time so
 * it keeps turning while Time.timeScale is 0.
 */
using UnityEngine;


namespace CALRONOR.Mob.Internal
{
    public class RotateSelf : MonoBehaviour
    {
        public float rotateSpeed = 30f;
        [Tooltip("x:0 | y:1 | z:2")]
        public int rotateAngleIndex = 0;
        Vector3 _angles;
        void Start()
        {
            _angles = Vector3.zero;
        }

        // Update is called once per frame
        void Update()
        {
            // Example: a speed of 30 with a 0.02 s frame gives 0.6 degrees.
            _angles[rotateAngleIndex] = rotateSpeed * Time.unscaledDeltaTime;
            transform.Rotate(_angles, Space.Self);
        }
    }
}
