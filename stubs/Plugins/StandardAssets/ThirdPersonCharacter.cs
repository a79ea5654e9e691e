// Stand-in for Standard Assets' ThirdPersonCharacter as the game modified it: Move steps the transform by move * moveSpeed a second and holds the last input; nothing is animated.
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class ThirdPersonCharacter : MonoBehaviour
    {
        public float moveSpeed = 5f;
        public float groundCheckDistance = 0.1f;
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
            transform.position += move * moveSpeed * Time.deltaTime;
        }
    }
}
