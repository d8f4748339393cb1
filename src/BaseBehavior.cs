/*
 * Tracks a base's hit points and armor, both built from inspector values plus the global upgrades
 * read in Start. LoseHps takes damage from armor first and then from hit points. It restarts the
 * armor regen delay and checks for game over. After a delay with no hits, Update refills armor
 * each frame. At zero hit points the base either offers a continue screen or ends the game.
 * Touching cash or enemies sends them messages.
 */
using UnityEngine;

public class BaseBehavior : MonoBehaviour {
	
	public float baseHps;
	public float baseArmor;

	private float addHps;
	private float outputHps;
	private float outputArmor;
	private float hpCount;
	private float armorCount;
	private float ElapsedTime;
	
	public float armorRegenStartTime = 3.0f;
	public float armorRegenEvery = 1.0f;
	public float armorRegenNum = 1.0f;
	
	public bool warningSound;
	
	public GameObject ContinueScreenButton;
	
	private bool isRegen;

	private GlobalVariables globals;
	private InGameVariables ingame;
	
	private UnityAds unityAds;
	void Start () {
		globals = GameObject.Find("Globals").GetComponent<GlobalVariables>();
		// The maximums are fixed here. Reset restores both counts to them.
		outputHps = baseHps + globals.get_Base_HPs();
		outputArmor = baseArmor + globals.get_Base_Armor();
		armorRegenStartTime = armorRegenStartTime + globals.get_Base_Armor_RechargeRate();
		armorRegenNum = armorRegenNum + globals.get_Base_Armor_RechargeNum();
		armorCount = outputArmor;
		hpCount = outputHps;
		
		globals = GameObject.Find("Globals").GetComponent<GlobalVariables>();
		ingame = GameObject.Find("InGameVariables").GetComponent<InGameVariables>();
		if(GameObject.Find("UnityAds") != null)
		{
			unityAds = GameObject.Find("UnityAds").GetComponent<UnityAds>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		switch(globals.gameState)
		{
		case GlobalVariables.GameState.BEGIN:
			break;
		case GlobalVariables.GameState.PLAY:
			ElapsedTime += Time.deltaTime;
			if(isRegen == false)
			{
				// Regen starts only after armorRegenStartTime seconds with no hit, because LoseHps
				// zeroes ElapsedTime and clears isRegen.
				if(ElapsedTime >= armorRegenStartTime)
				{
					ElapsedTime -= armorRegenStartTime;
					isRegen = true;
				}
			}
			else
			{
				// armorRegenNum is per second. For example, 2 gives about 0.033 armor per frame at
				// 60 fps, capped at outputArmor.
				armorCount += armorRegenNum * Time.deltaTime;
				if(armorCount > outputArmor)
				{
					armorCount = outputArmor;
				}
			}
			break;
		case GlobalVariables.GameState.GAMEOVER:
			break;
		}
	}
	
	public float getOutputHps()
	{
		return outputHps;
	}
	public float getOutputArmor()
	{
		return outputArmor;
	}
	public float getHpCount()
	{
		return hpCount;
	}
	public float getArmorCount()
	{
		return armorCount;
	}
	public void setHps(float inHps)
	{
		addHps =  inHps;
	}
	
	public void AddHps(float inNumber)
	{
		hpCount = hpCount + inNumber;
		// The cap is baseHps plus the setHps value, not outputHps.
		if(hpCount > baseHps + addHps)
		{
			hpCount = baseHps + addHps;
		}
	}
	
	public void Reset()
	{
		hpCount = getOutputHps();
		armorCount = getOutputArmor();
		warningSound = false;
	}
	
	public void LoseHps(float inNumber)
	{
		// A base with no hp left has already ended the match; later hits must not end it again.
		if(hpCount <= 0)
			return;
		ElapsedTime = 0;
		isRegen = false;
		if(armorCount > 0)
		{
			armorCount -= inNumber;
			if(armorCount < 0)
			{
				// Overflow damage carries into hit points. With armor 3 and a hit of 5, armor goes
				// to -2, hit points drop by 2, and armor is set to 0.
				hpCount = hpCount + armorCount;
				armorCount = 0;
				isGameOver();
			}
		}
		else
		{
			hpCount -= inNumber;
			isGameOver();
		}
		// For example, with outputHps 100, the warning sound plays once hit points fall to 15 or
		// below. Reset allows it to play again.
		float warningValue = hpCount / getOutputHps(); 
		if(warningValue <= 0.15f && !warningSound)
		{
			ingame.playSound(20);
			warningSound = true;
		}
	}
	private void isGameOver()
	{
		if(hpCount <= 0)
		{	
			hpCount = 0;
			
			// A continue is offered only with lives left, an ads object that reports ready, and
			// ads enabled. Otherwise the game ends.
			if(globals.numberOfLivesLeft > 0 && unityAds != null && unityAds.isReady() && globals.EnableAds)
			{
				ContinueScreenButton.GetComponent<ButtonPayCashBehavior>().resetTimer();
				globals.gameState = GlobalVariables.GameState.CONTINUE;
				ingame.playSound(13);
			}
			else 
				ingame.setGameOver();
			
		}
	}
	
	void OnCollisionEnter2D(Collision2D coll)
	{
	}
	/// <summary>
	/// Reactions are sent by message to the other object, which must have the matching collectCash
	/// or BaseHit method.
	/// </summary>
	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "Cash")
		{
			coll.gameObject.SendMessage("collectCash");
		}
		if (coll.gameObject.tag == "Enemy")
		{
			coll.gameObject.SendMessage("BaseHit");
		}
		if (coll.gameObject.tag == "BulletPush")
		{
			coll.gameObject.SendMessage("BaseHit");
		}
	}
	
	
}
