using UnityEngine;
using UnityEngine.UI;
using WelviRa;

public class CharacterHealthManager : MonoBehaviour
{

	public HealthType healthType;                   // The health type of the character.
	[Header("Optional")]
	public Image HealthBar;                         // The Healthbar above the enemy character. 
	public float TotalHealth = 100f;                // The total health of the character.
	public bool IsDead = false;                     // Has the character died?
	public float OriginalHealth;                    // The Original Health of the character
	public float ArmourHealth;                      // The Armour Health of the character
	public int RagdollID = 0;                       // The Ragdoll ID
	public GameObject RagdollOnDeath;               // The Ragdoll of the character on death

	//Class Calls
	WeaponsHandler weaponsHandler;

	[Header("Use only for the Enemies!")]
	public CharacterAIControl[] FellowGangsters;    // The other gangsters coming for help if one of them is under attack

	/// <summary>
	/// Sets the maximum health once. The player's comes from saved data, everyone else's from the
	/// inspector value. OnEnable restores it on each pooled respawn.
	/// </summary>
	void Awake()
	{	// On character spawn logic happens here
		if (this.healthType == HealthType.Player)
		{
			OriginalHealth = PlayerDataController.Instance.playerData.GetPlayerMaxHealth();
			TotalHealth = OriginalHealth;
		}
		else
		{
			OriginalHealth = TotalHealth;
		}
	}

	void Start()
	{	// Required Calls
		weaponsHandler = GetComponent<WeaponsHandler>();
	}

	void OnEnable()
	{	// On character Spawn
		IsDead = false;
		TotalHealth = OriginalHealth;
	}

	void CheckTask()
	{
		if (!Constants.isMissionStarted)
		{
			return;
		}

		// The current task's gangster takes the credit and stops here. Otherwise the kill is
		// offered to the mission as a whole.
		if (MissionManager.Instance.CurrentMission.currentTask.IsTaskGangster(gameObject))
		{	// If the dead character is the current active selected target
			MissionManager.Instance.CurrentMission.currentTask.CheckTaskCompletion(1);
			return;
		}
		else if (MissionManager.Instance.CurrentMission.IsTaskGangster(gameObject))
		{
			MissionManager.Instance.CurrentMission.CheckTaskCompletion(gameObject, 1);
		}
		Debug.Log("Check Task");
	}

	public void ApplyDamage(float Damage, DamageType type)
	{
		// Every listed fellow is alerted on every hit, including hits after death.
		if (healthType == HealthType.Cop | healthType == HealthType.Enemy)
			GetComponent<CharacterAIControl>().Alert();

		foreach (CharacterAIControl Enemy in FellowGangsters)
		{
			Debug.Log("Damage Call");
			Enemy.Alert();
		}

		Debug.Log("Applied Damage: " + Damage);

		// Armour soaks up damage first. Example: armour 30 and damage 50 leave armour at -20 and
		// health losing 20. Once armour is negative or zero, later hits skip this block.
		if (ArmourHealth > 0)
		{
			float armourBefore = ArmourHealth;

			ArmourHealth -= Damage;
			Damage -= armourBefore;
			Damage = Mathf.Max(0, Damage);
		}

		TotalHealth -= Damage;

		switch (type)
		{
			case DamageType.Melee:
				if (weaponsHandler != null)
				{
					weaponsHandler.TakeMeleeDamage();
				}
				break;
		}

		switch (healthType)
		{
			case HealthType.Player:
				{
					// Not clamped, so the HUD can receive a negative fraction.
					ManagerOperations.instance.HUD.SetCurrentHealth(TotalHealth / OriginalHealth);

					if (TotalHealth <= 0)
					{
                        if (GetComponent<PersonController>() && GetComponent<PersonController>().personMode == PersonMode.Drive) {

							ManagerOperations.instance.ExplosionPool.Instantiate(transform.position, Quaternion.identity);
						}

						GetComponent<Animator>().SetBool("death", true);

						ManagerOperations.instance.LevelFail();
					}

					break;
				}
			case HealthType.Cop:
				{
					GetComponent<Animator>().SetTrigger("GetDamage");
					break;
				}
		}

		if (HealthBar) HealthBar.fillAmount = Mathf.Clamp(TotalHealth / OriginalHealth, 0, 1);

		// IsDead makes the death handling run once per life. Later hits still lower health.
		if (TotalHealth <= 0 & !IsDead)
		{
			if (RagdollOnDeath)
			{
				var Ragdoll = Instantiate(RagdollOnDeath, transform.position, transform.rotation);
				Destroy(Ragdoll, 3f);
			}

			Invoke("CheckTask", 1.5f);
			IsDead = true;

			if (healthType == HealthType.Cop)
			{	// Cop Logic on Death
				Constants.AlivePoliceMen--;
				// Keeps the count non-negative: a cop dying while it is 0 leaves it at 0.
				Constants.AlivePoliceMen = Mathf.Max(Constants.AlivePoliceMen, 0);
				if (Constants.AlivePoliceMen < 2)
				{
					PoliceStation.instance.ReInitCopsCalling();
				}
				Constants.CopsKilled++;
				// Every second cop killed raises a new police alert.
				if (Constants.CopsKilled % 2 == 0)
				{
					PoliceStation.instance.AlertPoliceNew(2f, false);
				}

				ManagerOperations.instance.CopsPool.DestroyObject(gameObject, 0);
			}
			if (healthType == HealthType.Enemy)
			{	// Enemy Logic on Death
				Constants.GangstersKilled++;
				HideThis();
			}
			DeathEvent(type);
		}
		else
		{
			HitEvent(type);
		}
	}

	void HideThis()
	{
		gameObject.SetActive(false);
	}

	void DeathEvent(DamageType type)
	{
		switch (type)
		{
			case DamageType.Melee: break;
			case DamageType.Weapon: break;
			case DamageType.Vehicle: break;
		}
	}

	void HitEvent(DamageType Type)
	{
		switch (Type)
		{
			case DamageType.Melee: break;
			case DamageType.Weapon: break;
			case DamageType.Vehicle: break;
		}
	}
}
