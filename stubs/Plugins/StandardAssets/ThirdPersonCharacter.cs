// Stand-in for Standard Assets' ThirdPersonCharacter as the game modified it: Move turns the character toward the move, as the
// kit does, and steps it forward by the move's forward part (moveSpeed a second), holding the last input; nothing is animated.
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class ThirdPersonCharacter : MonoBehaviour
    {
        public float moveSpeed = 5f;
        internal float groundCheckDistance = 0.1f;
        public Vector3 move;
        public bool crouch;
        public bool jump;

        // Called by the game before the engine does; the stand-in has nothing to set up.
        public void Start()
        {
        }

        public void AssignGroundCheckDistance(float distance)
        {
            groundCheckDistance = distance;
        }

        public void Move(Vector3 move, bool crouch, bool jump)
        {
            this.move = move;
            this.crouch = crouch;
            this.jump = jump;
            Vector3 local = transform.InverseTransformDirection(move);
            // The turn (radians) times a turn speed from 180 degrees a second standing to 360 moving.
            float turn = (float)System.Math.Atan2(local.x, local.z);
            transform.Rotate(0, turn * Mathf.Lerp(180f, 360f, local.z) * Time.deltaTime, 0);
            transform.position += transform.forward * local.z * moveSpeed * Time.deltaTime;
        }
    }
}
