/*
 * Fires bullets on a timer while the game is in PLAY. Start adds the global refire upgrade to
 * TimePerShot and turns on targeting from the global unlock level. setAutoTarget can also turn
 * targeting on. Targeted shots pick the nearest visible "Enemy" and keep it until it is gone. They
 * aim the turret at it and pass the target and setMod's size, damage and speed to the bullet.
 */
using UnityEngine;

public class AutoCanonBeharviors : MonoBehaviour {


	public GameObject bullet;
	public float TimePerShot;
	public float TimePerShotMod;
	public float damageMod = 1.0f;
	public float speedMod = 1.0f;
	// Use this for initialization

	private GlobalVariables globals;
	private InGameVariables ingame;
	private float TimeElapsed;
	
	private float modSize = 1.0f;
	private float modSpeed = 1.0f;
	private float modDamage = 1.0f;
	
	private bool AutoTarget;
	private bool AutoTargetMod;
	
	private GameObject TargetEnemy;

	void Start () {

		ingame = GameObject.Find("InGameVariables").GetComponent<InGameVariables>();	
		globals = GameObject.Find("Globals").GetComponent<GlobalVariables>();
		// The global refire rate is added only once, here in Start, so later changes to it have no
		// effect on this turret.
		TimePerShot = TimePerShot + globals.get_AutoTurrets_RefireRate();
		TimeElapsed = 0;
		AutoTarget = false;
		if(globals.get_Level_AutoTurrets_Unlock_Target() >= 1)
		{
			AutoTarget = true;
		}
	
	}
	
	// Update is called once per frame
	void Update () {
		switch(globals.gameState)
		{
		case GlobalVariables.GameState.BEGIN: break;
		case GlobalVariables.GameState.PLAY: 
			TimeElapsed += Time.deltaTime;
			// The interval never drops below 0.5 s. For example, TimePerShot 2 with TimePerShotMod
			// 1.8 gives 0.2, which is raised to 0.5.
			if(TimeElapsed >= Mathf.Max(TimePerShot - TimePerShotMod, 0.5f)) //cap at 0.5 if mod decrease time
			{
				if(AutoTarget || AutoTargetMod)
				{
					ShootTarget();
				}
				else
				{
					Shoot();
				}
				// Subtracting the interval instead of zeroing the timer keeps the leftover time,
				// so the firing rate does not drift with frame length.
				TimeElapsed -= Mathf.Max(TimePerShot - TimePerShotMod, 0.5f);
			}
			
			break;
		case GlobalVariables.GameState.GAMEOVER: break;
		}
	}

	public void Shoot()
	{
		Instantiate(bullet,transform.position, transform.rotation);
		if(name == "AutoTurret1Left")
		{
			ingame.playSound(21);
		}
	}
	public void ShootTarget()
	{

		// 100 doubles as a search range and as a marker for "no enemy found". Enemies 100 or more
		// units away are never chosen.
		float minDistance = 100.0f;

		if(TargetEnemy == null)
		{
			GameObject[] enemyList = GameObject.FindGameObjectsWithTag("Enemy");
			
			for (var Index = 0; Index < enemyList.Length; Index++) 
			{
				// Only enemies with a child Renderer that is off screen are skipped. Enemies with
				// no Renderer at all are still considered.
				if(enemyList[Index].GetComponentInChildren<Renderer>() != null && !enemyList[Index].GetComponentInChildren<Renderer>().isVisible)
				{
					continue;
				}
				float deltax = Mathf.Abs(enemyList[Index].transform.position.x - transform.position.x);
				float deltay = Mathf.Abs(enemyList[Index].transform.position.y - transform.position.y);
				if(minDistance > Mathf.Sqrt(Mathf.Pow(deltax,2)+ Mathf.Pow(deltay,2)))
				{
					minDistance = Mathf.Sqrt(Mathf.Pow(deltax,2)+ Mathf.Pow(deltay,2));
					TargetEnemy = enemyList[Index];
				}
			}
			if(minDistance == 100)
			{
				TargetEnemy = null;
			}
		}
		// A Boss4 part whose pulse is not open is dropped as a target, and no shot is fired this
		// time.
		if(TargetEnemy != null && TargetEnemy.GetComponentInParent<Boss4Behaviors>() != null && TargetEnemy.GetComponentInParent<Boss4Behaviors>().pulseOpen == false)
		{
			TargetEnemy = null;
		}
		if(TargetEnemy == null)
		{
			return;
		}
		float enemyX = TargetEnemy.transform.position.x;
		float enemyY = TargetEnemy.transform.position.y;
		float deltaX = enemyX - transform.position.x;
		float deltaY = enemyY - transform.position.y;
		float mathx = Mathf.Pow(Mathf.Abs(deltaX),2.0f);
		float mathy = Mathf.Pow(Mathf.Abs(deltaY),2.0f);
		float minDist = Mathf.Sqrt(mathx + mathy);
		float acosr = Mathf.Abs(deltaX);
		// Acos of |dx|/distance gives an angle of 0–90°, and the branches below move it into the
		// right quadrant. For example, dx=-3 and dy=4 give acos(3/5)=53.13°, which becomes
		// 126.87°.
		float theta = Mathf.Acos(acosr/minDist);
		theta *= Mathf.Rad2Deg;
		if((deltaX < 0)&& (deltaY >0))
		{
			theta = 180.0f - theta;
		}
		else if((deltaX < 0)&& (deltaY <0))
		{
			theta = 180.0f + theta;
		}
		else if((deltaX > 0)&& (deltaY <0))
		{
			theta = 360.0f - theta;
		}


		transform.rotation = new Quaternion(0,0,0,0);
		// The bullet spawns with this new rotation, so it leaves facing the target.
		transform.Rotate(new Vector3(0,0,theta));
		GameObject bulletInstance = Instantiate(bullet,transform.position, transform.rotation);
		// Only targeted shots get the target and the mods. Shoot spawns the bullet as it is.
		bulletInstance.GetComponent<BulletAutoTurret>().setTarget(TargetEnemy);
		bulletInstance.GetComponent<BulletAutoTurret>().setMod(modSize, modDamage, modSpeed);
		// Only the turret named AutoTurret1Left plays sound 21, so a group of turrets plays it
		// from one source.
		if(name == "AutoTurret1Left")
		{
			ingame.playSound(21);
		}
	}

	public void setModTime(float inModTime)
	{
		TimePerShotMod = inModTime;
	}

	public void setAutoTarget(bool inAutoTarget)
	{
		AutoTargetMod = inAutoTarget;
	}

	public void setMod(float inModSize, float inModDamage, float inModSpeed)
	{
		modSize = inModSize;
		modDamage = inModDamage;
		modSpeed = inModSpeed;
	}
}
