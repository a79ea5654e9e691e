/*
 * Drives an enemy's fight animations through its Animator and passes one flag to its Behavior
 * Designer tree. AttackPlayerHandler or Attack switches on melee mode and fires the Attack
 * trigger. The canAttack flag limits that trigger to once per attackDelay seconds, and a coroutine
 * sets it back. The melee and gun flags exclude each other: turning one on turns the other off.
 * GetRandomAttackType steps an AttackMode blend value that wraps back to zero.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using BehaviorDesigner.Runtime;

public class EnemyFightHandler : MonoBehaviour
{
    private Animator m_Anim;
    public BehaviorTree pediBehavior;

    [Header("Transfrom")]
    private Transform target;

    public bool isCoward;
    [Header("Bool")]
    public bool canAttack = true;
    [Header("Int")]
    public int meleeDamage = 10;
    public int pistolDamage = 10;
    public int rifleDamage = 10;
    [Header("Float")]
    public float attackDelay = 2f;
    private float _AttackMode = 0f;

    // Use this for initialization
    void Start()
    {
        m_Anim = GetComponent<Animator>();
        pediBehavior = GetComponent<BehaviorTree>();
    }

    void FixedUpdate()
    {

    }





    /// <summary>
    /// Fires Attack only when asked to and when the cooldown is over. canAttack stays false until
    /// EnableNextAttack resets it, so calls made in between do nothing. Passing false changes
    /// nothing.
    /// </summary>
    private void UpdateAnimator(bool attack)
    {

        if (m_Anim == null)
        {
            m_Anim = GetComponent<Animator>();
        }
        if (attack && canAttack)
        {
            m_Anim.SetTrigger("Attack");
            canAttack = false;
            StartCoroutine(EnableNextAttack());
        }


    }

    void Attack()
    {
        HandleisMeleeFight(true);
        UpdateAnimator(true);

    }

    public void MeleeDamageEnemy()
    {

        Vector3 direction = this.transform.TransformDirection(Vector3.forward);
        RaycastHit hit;
        // Casts 2 units forward from 1.5 units above the pivot and checks whether the first
        // collider hit is tagged Player.
        if (Physics.Raycast(transform.position + new Vector3(0, 1.5f, 0), direction, out hit, 2))
        {
            if (hit.collider.CompareTag("Player"))
            {

            }
        }
    }

    public void GetRandomAttackType()
    {
        // The integer overload excludes the upper bound, so values run 0–8: 0–4 (five in nine) add
        // 0.2 and 5–8 add 0.4.
        int random = Random.Range(0, 9);

        if (random < 5)
        {
            _AttackMode += 0.2f;
        }
        else
        {
            _AttackMode += 0.4f;
        }
        // Wraps the value so AttackMode stays below 1. For example, 0.8 + 0.4 = 1.2 resets to 0.
        if (_AttackMode >= 1f)
        {
            _AttackMode = 0f;
        }
        m_Anim.SetFloat("AttackMode", _AttackMode);

    }

    IEnumerator EnableNextAttack()
    {
        yield return new WaitForSeconds(attackDelay);
        canAttack = true;
    }
    public void HandleisMeleeFight(bool isMeleeFight)
    {
        m_Anim.SetBool("isMeleeFight", isMeleeFight);
        if (isMeleeFight)
        {
            // Each setter calls the other only with false, so the mutual calls stop after one
            // step.
            HandleisGunFight(false);
        }

    }

    public void HandleisGunFight(bool isGunFight)
    {
        m_Anim.SetBool("isGunFight", isGunFight);
        if (isGunFight)
        {
            HandleisMeleeFight(false);
        }
    }

    public void AttackPlayerHandler(bool attack)
    {
        Debug.Log("inAttackPlayer = " + attack);
        if (attack)
        {
            HandleisMeleeFight(true);
            UpdateAnimator(true);

        }
        else
        {
            HandleisMeleeFight(false);
            UpdateAnimator(false);

        }
    }


    public void CanAttack()
    {
    }

    public void TargetInCarHandling()
    {
        pediBehavior.SetVariableValue("IsEmergency", false);
    }
}
