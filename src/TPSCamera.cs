/*
 * Each frame, eases the camera toward a point offset from the character along the character's own
 * axes, and toward the character's rotation; it does nothing while no character is assigned.
 */
using UnityEngine;

public class TPSCamera : MonoBehaviour
{
    [SerializeField]
    public Transform m_Character;
    [SerializeField]
    private Vector3 m_CharacterOffset = new Vector3(0f, 1f, -6f);
    [SerializeField]
    private float m_LerpFactor = 6f;

    private void Update()
    {
        if(m_Character != null)
        {
            // The offset is local, so the default (0, 1, -6) keeps the camera 1 unit up and 6
            // behind the character however it turns.
            Vector3 _characterOffset = m_Character.right * m_CharacterOffset.x + m_Character.up * m_CharacterOffset.y + m_Character.forward * m_CharacterOffset.z;
            Vector3 _targetCameraPos = m_Character.position + _characterOffset;

            transform.position = Vector3.Lerp(transform.position, _targetCameraPos, Time.deltaTime * m_LerpFactor);

            transform.rotation = Quaternion.Lerp(transform.rotation, m_Character.rotation, Time.deltaTime * m_LerpFactor);
        }
    }
}
