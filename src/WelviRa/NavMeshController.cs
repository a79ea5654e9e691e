/*
 * Steers a ThirdPersonCharacter over the NavMesh toward a car while its PersonController is in
 * WalkTowardsCar mode. AssignTarget stops any earlier run, reinitialises the components, stores
 * the door, front and back targets and starts MoveTowardsTarget. Each frame that coroutine feeds
 * the agent's desired velocity to the character. It then aims for the door when on the door side,
 * otherwise for the nearer of the front and back targets. Movement ends when the mode changes,
 * when SetDestination throws, or, once the target is gone, through PersonController's
 * StopWalkingTowardsCar.
 */
using BehaviorDesigner.Runtime;
using System.Collections;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

namespace WelviRa {
    [RequireComponent(typeof(ThirdPersonCharacter))]
    [RequireComponent(typeof(NavMeshAgent))]
    public class NavMeshController : MonoBehaviour {
        public NavMeshAgent agent { get;private set; }
        public Transform target;
        Transform frontTarget;
        Transform backTarget;
        public ThirdPersonCharacter character { get; private set; }
        IEnumerator coroutine;

        // Use this for initialization
        void Start () {
            agent = GetComponent<NavMeshAgent>();
            character = GetComponent<ThirdPersonCharacter>();
	        character.Start();

            // The agent moves the position but does not rotate the transform, which is left to
            // character.Move.
            agent.updateRotation = false;
            agent.updatePosition = true;
            // Each Start creates a fresh coroutine, so every AssignTarget restarts the walk from
            // the beginning.
            coroutine = MoveTowardsTarget();
        }

        public void AssignTarget(Transform targetTransform, Transform frontTargetTransform, Transform backTargetTransform) {
            StopAIMovement();
            Start();
            target = targetTransform;
            frontTarget = frontTargetTransform;
            backTarget = backTargetTransform;
            agent.enabled = true;
            StartCoroutine(coroutine);

        }

        public void StopAIMovement() {
            // Any exception from stopping is ignored.
            try {
                StopCoroutine(coroutine);
                agent.enabled = false;
            } catch {
            }
        }

        IEnumerator MoveTowardsTarget() {
            agent.enabled = true;
            AgentSetDestination(target.position);
            PersonController agentPersonController = GetComponent<PersonController>();
            yield return null;
            while (true) {
                if (agentPersonController.personMode != PersonMode.WalkTowardsCar) {
                    Debug.Log(agentPersonController.personMode.ToString());
                    StopAIMovement();
                    StopAllCoroutines();
                    yield break;
                }

                character.Move(agent.desiredVelocity, false, false);
                yield return null;
                if (target) {
                    if (IsOnTheDoorSide()) {
                        AgentSetDestination(target.position);
                    } else if (Vector3.SqrMagnitude(transform.position - frontTarget.position) < Vector3.SqrMagnitude(transform.position - backTarget.position)) {
                        AgentSetDestination(frontTarget.position);
                    } else {
                        AgentSetDestination(backTarget.position);
                    }
                }
                else {
                    GetComponent<PersonController>().StopWalkingTowardsCar();
                }
            }
        }

        /// <summary>
        /// On failure the error goes to analytics, WalkTowardsCar drops back to FreeWalk, and
        /// movement stops.
        /// </summary>
        void AgentSetDestination(Vector3 posToGiveToAgent) {
            try {
                agent.SetDestination(posToGiveToAgent);
            }
            catch (System.Exception ex) {
                GAManager.Instance.LogErrorEvent(ex.ToString());
                if (GetComponent<PersonController>().personMode == PersonMode.WalkTowardsCar) {
                    GetComponent<PersonController>().personMode = PersonMode.FreeWalk;
                }
                StopAIMovement();
            }
        }

        /// <summary>
        /// Compares the offset from the door target with the front target's right axis. An offset 2
        /// units along -right gives -2, which counts as the door side. An offset 2 units along
        /// +right gives 2, which does not.
        /// </summary>
        bool IsOnTheDoorSide() {
            if (Vector3.Dot(frontTarget.right, transform.position - target.position) < 0.1f) {
                return true;
            }
            else {
                return false;
            }
        }
    }
}
