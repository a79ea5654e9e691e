/*
 * Drives the player's two aim reticles: a free primary reticle and a lock reticle pinned to a
 * target. Update shows or hides both by the player's mode. Each frame it locks onto a clicked or
 * tapped target, keeps a lock only while the target stays on screen and unblocked, and locks
 * whatever the primary reticle covers. A coroutine running once a second picks the nearest visible
 * target from allPedestrians, which AimTarget fills and empties. Weapon code reads the result
 * through ShootAtPosition or GetTargetDirection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

namespace WelviRa
{
	public class AimHandler : MonoBehaviour {
		public static AimHandler instance;

		public RectTransform primaryAim;

		public RectTransform lockAim;

		public LayerMask lockAimLayer;

		public LayerMask buildingLayer;

		public bool isAimLocked;

		[HideInInspector]
		public bool switchToLockMode;

		public AimTarget aimTarget;

		public Transform targetTransform;

		Camera mainCamera;

		bool isEnabled = true;

		PersonController player;

		public List<AimTarget> allPedestrians;

		void Start () {
			mainCamera = Camera.main;

			player = ManagerOperations.instance.player;

			StartCoroutine(SelectAimFromPedestrians());
		}
		
		void Update () {
			// Waits for the player to exist; the frame it is found does no aim work.
			if (player == null) {
				player = ManagerOperations.instance.player;

				return;
			}

			if (isEnabled) {
	
				if (player.personMode != PersonMode.FreeWalk) {

					DisableAim();

					return;
				}

				if (mainCamera) {
					UpdateAimSpritePos ();
				}
				else {
					mainCamera = Camera.main;
				}
			}
			else {
				if (player.personMode == PersonMode.FreeWalk) {

					EnableAim();
				}
			}
		}

		public Vector3 ShootAtPosition () {
			
			// Aims 100 units along the ray through the visible reticle; when the primary reticle
			// is hidden, including while aiming is disabled, the lock reticle is used.
			if (primaryAim.gameObject.activeSelf) {
				return Camera.main.ScreenPointToRay (primaryAim.position).GetPoint (100f);
			}
			else {
				return Camera.main.ScreenPointToRay (lockAim.position).GetPoint (100f);
			}
		}

		//Target in sight
		void UpdateAimSpritePos () {
			Ray r;
			RaycastHit hit;
			
			// A click is checked before touches; a hit that yields a live target locks onto it and
			// ends this frame's work.
			if (Input.GetMouseButtonDown (0)) {
				r = mainCamera.ScreenPointToRay (Input.mousePosition);
				
				if (Physics.Raycast (r, out hit, 100f, lockAimLayer)) {
					
					aimTarget = hit.collider.gameObject.GetComponent<AimTarget> ();

					if (aimTarget) {
						targetTransform = aimTarget.getTarget;

						if (targetTransform) {
							
							if (!isAimLocked) {
								SwitchAim ();
							}

							switchToLockMode = true;
							return;
						}
					}
				}
			}
			
			for (int i = 0; i < Input.touchCount; i++) {
				
				if (Input.GetTouch (i).phase == TouchPhase.Began) {
					r = mainCamera.ScreenPointToRay (Input.GetTouch (i).position);
					
					if (Physics.Raycast (r, out hit, 100f, lockAimLayer)) {
						
						aimTarget = hit.collider.gameObject.GetComponent<AimTarget>();

						if (aimTarget) {
							targetTransform = aimTarget.getTarget;
							
							if (targetTransform) {
								
								if (!isAimLocked) {
									SwitchAim ();
								}

								switchToLockMode = true;
								return;
							}
						}
					}
				}
			}

			
			// A lock is dropped when the target is null or inactive, when the reticle's local
			// position leaves the ±600 by ±400 box, or when the building layer blocks the
			// camera-to-target ray.
			if (isAimLocked) {
				
				if (targetTransform) {
					if (targetTransform.gameObject.activeInHierarchy) {
						
						lockAim.position = mainCamera.WorldToScreenPoint (targetTransform.position);
						
						if (Mathf.Abs (lockAim.localPosition.x) > 600f) {
							SwitchAim ();
							switchToLockMode = false;
						}
						else if (Mathf.Abs (lockAim.localPosition.y) > 400f) {
							SwitchAim ();
							switchToLockMode = false;
						}
						else {
							r = mainCamera.ScreenPointToRay (lockAim.position);
							
							if (Physics.Raycast (r, out hit, Vector3.Distance (mainCamera.transform.position, targetTransform.position), buildingLayer)) {
								SwitchAim ();
								switchToLockMode = false;
							}
						}
					}
					else {
						SwitchAim ();
						switchToLockMode = false;
					}
				}
				else {
					SwitchAim ();
					switchToLockMode = false;
				}
			}
			else {
				// While unlocked, anything under the primary reticle locks automatically, leaving
				// switchToLockMode as it was.
				r = mainCamera.ScreenPointToRay (primaryAim.position);
				
				if (Physics.Raycast (r, out hit, 100f, lockAimLayer)) {
					
					aimTarget = hit.collider.gameObject.GetComponent<AimTarget> ();
					
					if (aimTarget) {
						targetTransform = aimTarget.getTarget;
						
						if (targetTransform) {
							SwitchAim ();
							
							return;
						}
					}
				}
			}
		}
		
		IEnumerator SelectAimFromPedestrians () {
			
			while (true) {
				
				if (isEnabled && player != null) {
					
					// Skips the scan only while a manual lock is held.
					if (!isAimLocked || !switchToLockMode) {
						
						int pedestrianIndex = -1;
						float pedestrianDis = -1f;
						float newPedestrianDis;
						
						Vector3 playerPos = ManagerOperations.instance.player.transform.position;

						for (int i = 0; i < allPedestrians.Count; i ++) {

							if (allPedestrians[i].getTarget && allPedestrians[i].gameObject.activeInHierarchy) {
								

								// A dot product above 0.4 keeps targets within about 66 degrees of
								// the camera's view direction.
								if (Vector3.Dot((allPedestrians[i].getTarget.transform.position - mainCamera.transform.position).normalized, mainCamera.transform.forward) > 0.4f) {
									
									// lockAim is moved onto each candidate to test its screen
									// position; the block after the loop moves it back onto a
									// locked target.
									lockAim.position = mainCamera.WorldToScreenPoint (allPedestrians[i].getTarget.position);
									
									Ray myRay = mainCamera.ScreenPointToRay (lockAim.position);
									RaycastHit hitInfo;

									if (!Physics.Raycast (myRay, out hitInfo, Vector3.Distance (mainCamera.transform.position, allPedestrians[i].getTarget.transform.position), buildingLayer)) {
										
										if (Mathf.Abs (lockAim.localPosition.x) < 600f) {
											
											if (Mathf.Abs (lockAim.localPosition.y) < 400f) {
												
												// The first passing target is taken at any distance;
												// later ones replace it only when closer and under
												// 30 units, e.g. 45 is kept first, then 25 replaces
												// it, but 35 would not.
												if (pedestrianDis < 0f) {
													pedestrianIndex = i;
													pedestrianDis = Vector3.Distance (allPedestrians[i].getTarget.position, playerPos);
												}
												else {
													newPedestrianDis = Vector3.Distance (allPedestrians[i].getTarget.position, playerPos);
													
													if (newPedestrianDis < pedestrianDis && newPedestrianDis < 30f) {
														pedestrianIndex = i;
														pedestrianDis = newPedestrianDis;
													}
												}
											}
						
										}

									}
								}
							}
						}
						
						if (isAimLocked) {
							if (targetTransform) {
								lockAim.position = mainCamera.WorldToScreenPoint (targetTransform.position);
								
								if (Mathf.Abs (lockAim.localPosition.x) > 600f) {
									SwitchAim ();
									switchToLockMode = false;
								}
								else if (Mathf.Abs (lockAim.localPosition.y) > 400f) {
									SwitchAim ();
									switchToLockMode = false;
								}
							}
							else {
								SwitchAim ();
								switchToLockMode = false;
							}
						}
						
						// A chosen target replaces the current one and locks if not already
						// locked.
						if (pedestrianIndex >= 0) {
							
							aimTarget = allPedestrians[pedestrianIndex];
							targetTransform = aimTarget.getTarget;
							
							if (!isAimLocked) {
								SwitchAim ();
							}
						}
					}
				}
				
				yield return new WaitForSeconds(1f);
			}
		}

		public Vector3 GetTargetDirection (Vector3 fromPos) {
			
			// The locked result is not normalized, so its length is the distance; the fallback has
			// unit length.
			if (isAimLocked && targetTransform) {
				return targetTransform.position - fromPos;
			}
			else {
				return mainCamera.transform.forward;
			}
		}

		//pedestrian became targetable
		public void RegisterEnemy (AimTarget newEnemy) {
			
			// Skips duplicates so each target appears in the list once.
			if (!allPedestrians.Contains (newEnemy)) {
				allPedestrians.Add (newEnemy);
			}
		}

		//pedestrian on Disable
		public void UnRegisterEnemy (AimTarget enemy) {
			allPedestrians.Remove (enemy);
		}

		//pedestrian died
		public void EnemyDied (AimTarget enemy) {
			
			// Clears only the current target; the lock itself is released by the next aim update
			// or coroutine pass, which finds targetTransform null.
			if (aimTarget == enemy) {
				aimTarget = null;
				targetTransform = null;
			}
		}

		//Switch between On target to auto target
		void SwitchAim () {
			isAimLocked = !isAimLocked;
			ActivateAim ();
		}

		//Switch between On target to auto
		void ActivateAim () {
			// Exactly one reticle is shown, matching the lock state.
			lockAim.gameObject.SetActive (isAimLocked);
			primaryAim.gameObject.SetActive (!isAimLocked);
		}

		//not on foot, hide aim
		void DisableAim () {
			
			isEnabled = false;
			
			lockAim.gameObject.SetActive (false);
			primaryAim.gameObject.SetActive (false);
		}

		//on foot - aim enable
		void EnableAim () {
			
			isEnabled = true;
			// Returning to free walk always starts unlocked.
			isAimLocked = false;
			
			ActivateAim ();
		}

		/// <summary>
		/// The static instance exists only while this is enabled, so callers must check it for
		/// null.
		/// </summary>
		void OnEnable () {
			instance = this;
		}

		void OnDisable () {
			instance = null;
		}
	}
}
