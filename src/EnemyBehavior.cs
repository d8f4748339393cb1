/*
 * Sets up an enemy from wave-scaled stats, moves it left while the game plays and resolves its
 * hits, deaths and rewards. Start reads the current wave and the InGameVariables factors once and
 * scales the base stats in place, then records full health in countHps. Each stat's value is read
 * through a getter as base times a modifier that the setModX methods can change later.
 * ReceiveDamage and ReceiveDamagePct lower countHps, start the hit flash that Update fades, and on
 * death call fnExplosion and pay out XP and money. BaseHit handles reaching the player's base,
 * with a separate path for parts of an EnemyArm.
 */
using UnityEngine;
using System;

public class EnemyBehavior : MonoBehaviour
{
		public GameObject cashObject;

		public int baseMoney;
		private float modMoney = 1;

		public float baseSpeed;
		private float modSpeed = 1;

		public float baseDamage;
		private float modDamage = 1;

		public float baseHps;
		private float modHps = 1;
		/// <summary>
		/// Current health, set to full in Start and lowered only by the two damage methods; it is
		/// clamped to 0 on death.
		/// </summary>
		private float countHps;

		public int baseXps;
		private float modXps = 1;

		private float orientation;
		public bool lockedAngle;

		public bool alwaysCash;

		private EnemyMissilePhysics myphysics;
		private GlobalVariables globals;
		private InGameVariables inGameVar;

		public GameObject explosion;
		/// <summary>
		/// Hit flash strength: set to 1 on each hit and lowered by flashSpeed per second, so a
		/// flash lasts about a third of a second.
		/// </summary>
		private float flash = 0;
		private float flashSpeed = 3f;

		public bool instantCash;

		public GameObject healthImg;
		private float healthScale;

		public Sprite CashSprite;
		public Sprite XPSprite;

		// Use this for initialization
		void Start ()
		{
				SpriteRenderer _myrenderer = GetComponent<SpriteRenderer> ();

				globals = GameObject.Find ("Globals").GetComponent<GlobalVariables> ();
				inGameVar = GameObject.Find ("InGameVariables").GetComponent<InGameVariables> ();
				myphysics = GetComponent<EnemyMissilePhysics> ();

				int waveLevel = inGameVar.getCurrentWave ();
				// Rounds the wave down to a multiple of 5, so difficulty rises in steps: wave 13
				// gives 10.
				int waveReference = waveLevel - waveLevel % 5;

				float speedModifier = waveReference * 0.01F + 1;
				// With waveReference 10, speed scales by 1.1 and the other stats by 1.5; base
				// money 7 becomes floor(10.5) = 10.
				float modifier = waveReference * 0.05F + 1;

				baseHps = baseHps * modifier * returnFactor (inGameVar.hpFactor);
				baseMoney = Mathf.FloorToInt (baseMoney * modifier * returnFactor (inGameVar.cashFactor));
				baseXps = Mathf.FloorToInt (baseXps * modifier * returnFactor (inGameVar.xpFactor));

				baseSpeed = baseSpeed * speedModifier * returnFactor (inGameVar.speedFactor);
				baseDamage = baseDamage * modifier * returnFactor (inGameVar.damageFactor);

				if (!lockedAngle) {
						// The int overload gives a whole-degree angle from 70 to 109.
						orientation = UnityEngine.Random.Range (70, 110);
						_myrenderer.transform.rotation = new Quaternion (0, 0, 0, 0);
						_myrenderer.transform.Rotate (new Vector3 (0, 0, orientation));
				}

				// Full health uses modHps as it stands now; a modifier set after Start does not
				// change countHps, only getHps.
				countHps = baseHps * modHps;
				// The bar's starting width is kept so Update can scale it as a fraction of that
				// width.
				healthScale = healthImg.transform.localScale.x;
		}
	
		// Update is called once per frame
		void Update ()
		{
				switch (globals.gameState) {
				case GlobalVariables.GameState.BEGIN:
						break;
				case GlobalVariables.GameState.PLAY:
						// Leftward movement is skipped when one of these four behaviours is
						// present or there is no physics component.
						if (GetComponent<EnemyMommyBehavior> () == null &&
								GetComponent<EnemyJerryKoBehavior> () == null &&
								GetComponent<EnemyAventarUnitBehavior> () == null &&
								GetComponent<EnemyMeteorBehavior> () == null &&
								myphysics != null) {
								myphysics.Move (new Vector2 (-1 * getSpeed () * Time.deltaTime, 0));
						}

						if (transform.position.y < -5) {
								Destroy (gameObject);
						}

						float healthPct = countHps / getHps ();
						// The bar is hidden at full health and once health reaches zero.
						if (healthPct == 1 || healthPct <= 0) {
								healthImg.SetActive (false);
						} else {
								healthImg.SetActive (true);
						}

						// Example: 30 of 120 hit points gives 0.25, so the bar is a quarter of its
						// starting width.
						healthImg.transform.localScale = new Vector3 (healthScale * healthPct,
								healthImg.transform.localScale.y, 1);

						if (flash > 0) {

								// Flash 1 makes the colour black, and it fades back toward white
								// as flash falls.
								float redValue = 1 - flash;
								float greenValue = 1 - flash;
								float blueValue = 1 - flash;

								// Self, children and parents are all tinted; HealthBar-tagged
								// renderers keep their own colour.
								SpriteRenderer[] _allMyRenderers = GetComponents<SpriteRenderer> ();
								foreach (SpriteRenderer myRenderer in _allMyRenderers) {
										if (myRenderer.gameObject.tag != "HealthBar")
												myRenderer.color = new Color (redValue, greenValue, blueValue);
								}

								_allMyRenderers = GetComponentsInChildren<SpriteRenderer> ();
								foreach (SpriteRenderer myRenderer in _allMyRenderers) {
										if (myRenderer.gameObject.tag != "HealthBar")
												myRenderer.color = new Color (redValue, greenValue, blueValue);
								}

								_allMyRenderers = GetComponentsInParent<SpriteRenderer> ();
								foreach (SpriteRenderer myRenderer in _allMyRenderers) {
										if (myRenderer.gameObject.tag != "HealthBar")
												myRenderer.color = new Color (redValue, greenValue, blueValue);
								}

								flash -= flashSpeed * Time.deltaTime;
						}

						break;
				case GlobalVariables.GameState.GAMEOVER:
						Destroy (gameObject);
						break;
				case GlobalVariables.GameState.PAUSE:
						break;
				}
		}

		public float getDamages ()
		{
				return baseDamage * modDamage;
		}

		public float getSpeed ()
		{
				return baseSpeed * modSpeed;
		}

		public int getXps ()
		{
				// XP and money round up, so 2.1 becomes 3.
				return Mathf.CeilToInt (baseXps * modXps);
		}

		public int getMoney ()
		{
				return Mathf.CeilToInt (baseMoney * modMoney);
		}

		public float getHpsCount ()
		{
				return countHps;
		}

		public float getHps ()
		{
				return baseHps * modHps;
		}

		public void setModHps (float inHps)
		{
				modHps = inHps;
		}

		public void setModXps (float inXps)
		{
				modXps = inXps;
		}

		public void setModSpeed (float inSpeed)
		{
				modSpeed = inSpeed;
		}

		public void setModDamage (float inDamage)
		{
				modDamage = inDamage;
		}

		public void setModMoney (float inMoney)
		{
				modMoney = inMoney;
		}

		public void BaseHit ()
		{
		
				// The base component is found on BaseV1 or one of its parents.
				BaseBehavior _myBase = GameObject.Find ("BaseV1").GetComponentInParent<BaseBehavior> ();
		
				if (GetComponentInParent<EnemyArm> () != null) {
			
						// The int overload picks sound 3 or 4.
						int soundrand = UnityEngine.Random.Range (3, 5);
			
						// An arm part deals the base's armor count on top of its damage, then is
						// stopped and pushed upward instead of being destroyed here.
						_myBase.LoseHps (_myBase.getArmorCount () + getDamages ());
						Instantiate (explosion, new Vector3 (transform.position.x, transform.position.y, -5), transform.rotation);
						inGameVar.playSound (soundrand);
						
						this.GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 0);
						this.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (0, 1000));
			
			
				} else {
			
						ShowMessage ("" + getDamages ());
			
						// fnExplosion may Destroy this object, but Unity destroys at the end of
						// the frame, so the LoseHps call below still runs.
						fnExplosion ();
						
						_myBase.LoseHps (getDamages ());
			
				}
		}

		public void fnExplosion ()
		{
				int soundrand = UnityEngine.Random.Range (3, 5);
				
				// The first matching component decides the explosion path; arm parts report to the
				// arm through isDead, and only the last branch spawns the explosion prefab and
				// destroys this object itself.
				if (GetComponent<EnemyAventarUnitBehavior> () != null) {
						GetComponent<EnemyAventarUnitBehavior> ().fnExplosion ();
						inGameVar.playSound (soundrand);
						
				} else if (GetComponent<EnemyMeteorBehavior> () != null) {
						GetComponent<EnemyMeteorBehavior> ().fnExplosion ();
						inGameVar.playSound (soundrand);
						
				} else if (GetComponentInParent<EnemyArm> () != null) {
					
						GetComponentInParent<EnemyArm> ().isDead ();
					
						
				} else {
			
			
						Instantiate (explosion, transform.position, transform.rotation);
						inGameVar.playSound (soundrand);
						
				
						Destroy (gameObject);
				}
		}

		/*
		 * 
		 * Function for test
		 * 
		 */
		public void ShowMessage (String inMsg)
		{
		}

		public void ReceiveDamage (float inDamage)
		{
				// Tips and the flash happen on every hit, even one that is then ignored because
				// the enemy is not visible.
				fnTips ();

				flash = 1;

				// Enemies that are not visible to any camera take no damage.
				if ((GetComponent<Renderer> () != null) && (!GetComponent<Renderer> ().isVisible))
						return;

				// An enemy already killed this frame stays until the frame ends; it dies once.
				if (countHps <= 0)
						return;

				countHps = countHps - inDamage;

				if (countHps <= 0) {
						countHps = 0;
						fnExplosion ();

						// XP is scaled by the global XP modifier and truncated to int.
						inGameVar.AddXpsCumul ((int)(getXps () * inGameVar.getXPMod ()));
			
						if (!instantCash) {
								if (getMoney () > 0) {
										// Range(0, 100) > 50 holds for 51 to 99, so a drop has a
										// 49 in 100 chance unless alwaysCash is set.
										if (alwaysCash || UnityEngine.Random.Range (0, 100) > 50) {
												GameObject cash = Instantiate (cashObject,
                                                    new Vector3 (transform.position.x, transform.position.y), new Quaternion (0, 0, 0, 0));
												cash.GetComponent<CashBehavior> ().setValue (getMoney ());
										}
								}
						} else {
								// Instant cash pays double straight into the total: getMoney 10
								// with cash modifier 1.5 adds 30.
								inGameVar.AddMoneyCumul ((int)(getMoney () * 2 * inGameVar.getCashMod ()));
								Destroy (gameObject);
						}
					
				}
		}

		public void ReceiveDamagePct (float inDamage)
		{
				fnTips ();
				
				flash = 1;
				
				if ((GetComponent<Renderer> () != null) && (!GetComponent<Renderer> ().isVisible))
						return;
				
				if (countHps <= 0)
						return;
				
				// inDamage is a fraction of maximum health: 0.25 on 200 maximum removes 50.
				countHps = countHps - (getHps () * inDamage);
				
				if (countHps <= 0) {
						countHps = 0;
						fnExplosion ();
						
						inGameVar.AddXpsCumul ((int)(getXps () * inGameVar.getXPMod ()));
						
						if (!instantCash) {
								if (getMoney () > 0) {
										if (alwaysCash || UnityEngine.Random.Range (0, 100) > 50) {
												GameObject cash = Instantiate (cashObject,
													new Vector3 (transform.position.x, transform.position.y),
													new Quaternion (0, 0, 0, 0));
												cash.GetComponent<CashBehavior> ().setValue (getMoney ());
										}
								}
						} else {
								inGameVar.AddMoneyCumul ((int)(getMoney () * 2 * inGameVar.getCashMod ()));
								Destroy (gameObject);
						}
						
				}
		}

		private float returnFactor (float inFactor)
		{	
				// A factor of 0 is treated as 1, so it leaves the stat unscaled.
				if (inFactor == 0)
						return 1;
				else
						return inFactor;
		}
	
		private void fnTips ()
		{
				int tipsNo = 0;
				int tipsIndex = 0;
				// Checks run in this order, so an object with several behaviours gets the first
				// match's tip; 4 is the fallback.
				if (GetComponent<EnemyZapperBehavior> () != null) {
						tipsNo = 5;
				} else if (GetComponent<EnemyMommyBehavior> () != null) {
						tipsNo = 10;	
				} else if (GetComponent<EnemyMeteorBehavior> () != null) {
			
						tipsNo = 11;

				} else if (GetComponent<EnemyJerryKoBehavior> () != null) {

						tipsNo = 8;

				} else if (GetComponent<EnemyAventarUnitBehavior> () != null) {
						tipsNo = 6;

				} else if (GetComponent<EnemyAventarBehavior> () != null) {
						tipsNo = 7;
				} else {
						tipsNo = 4;
				}

				tipsIndex = inGameVar.tips [tipsNo].GetComponent<TipsScreen> ().tipsIndex;

				// The tip is shown only while globals reports its index as not yet viewed.
				if (globals.getTipsViewed (tipsIndex) == 0) {
						inGameVar.showTip (tipsNo);
				}
		}

}
