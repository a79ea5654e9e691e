/*
 * Makes a companion character walk after the player's PersonController while the player is in
 * free-walk mode, and hides it in other modes. On becoming active it is placed within one unit of
 * the player. When inactive, its collider, physics and meshes are switched off, and a matching
 * passenger object on the vehicle's BikeAssist is shown instead, chosen by this object's name.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using WelviRa;

[RequireComponent(typeof(ThirdPersonCharacter))]
public class FollowPerson : MonoBehaviour
{
    public PersonController personController;
    ThirdPersonCharacter m_Character;

    bool isCharActive;
    SkinnedMeshRenderer[] allMeshRenderers;

    // Use this for initialization
    void Start()
    {
        m_Character = GetComponent<ThirdPersonCharacter>();
    }

    // Update is called once per frame
    void Update()
    {
        m_Character.AssignGroundCheckDistance(1);

        if (personController.personMode == PersonMode.FreeWalk)
        {
            if (!isCharActive)
            {
                UpdateCharActiveState(true);
                transform.position = personController.transform.position +new Vector3(Random.Range(-1f, 1f), 0, Random.Range(-1f, 1f));
            }
            if (personController)
            {
                var move = (personController.transform.position - transform.position);
                // Scales the offset so the character stops 1.5 units short. At distance 4 the
                // factor is (4-1.5)/4 = 0.625, giving a 2.5-unit move; within 1.5 units it clamps
                // to 0 and the character stands still.
                move = Mathf.Clamp01((move.magnitude - 1.5f) / move.magnitude) * move;
                m_Character.Move(move, false, false);
            }
        }
        else if(isCharActive)
            UpdateCharActiveState(false);
    }

    void UpdateCharActiveState(bool newState)
    {
        // The early return stops repeated calls from re-toggling the passenger object and
        // components.
        if (newState == isCharActive)
            return;

        isCharActive = newState;

        if (gameObject.name.Contains("Wife"))
        {
            if (personController.carControl && personController.carControl.GetComponent<BikeAssist>())
                personController.carControl.GetComponent<BikeAssist>().wifeOnBackSeat.SetActive(!isCharActive);
        }
        else if (gameObject.name.Contains("Female1"))
        {
            if (personController.carControl && personController.carControl.GetComponent<BikeAssist>())
                personController.carControl.GetComponent<BikeAssist>().female1.SetActive(!isCharActive);
        }
        else if (gameObject.name.Contains("Female2"))
        {
            if (personController.carControl && personController.carControl.GetComponent<BikeAssist>())
                personController.carControl.GetComponent<BikeAssist>().female2.SetActive(!isCharActive);
        }

        GetComponent<Collider>().enabled = isCharActive;
        GetComponent<Rigidbody>().isKinematic = !isCharActive;

        for (int i = 0; i < allMeshRenderers.Length; i++)
            allMeshRenderers[i].enabled = newState;
    }

    void OnDisable()
    {
        UpdateCharActiveState(true);
    }

    void OnEnable()
    {
        // Renderers are gathered here, before the state toggle, because UpdateCharActiveState
        // loops over this array.
        allMeshRenderers = GetComponentsInChildren<SkinnedMeshRenderer>();
        UpdateCharActiveState(true);
    }
}
