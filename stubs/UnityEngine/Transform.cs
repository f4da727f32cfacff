// Stand-in for Unity's Transform: the rotation of a GameObject, which has no parent here.
namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 eulerAngles;

        public Transform root
        {
            get { return this; }
        }

        // Without a parent, self and world axes are the same; angles add up about each axis.
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            for (int i = 0; i < 3; i++)
            {
                eulerAngles[i] = (eulerAngles[i] + eulers[i]) % 360f;
            }
        }
    }
}
