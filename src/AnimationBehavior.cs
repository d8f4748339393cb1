/*
 * Gives a spawned effect a random look and removes it at the end. With AnimationTime at 0, the
 * object is destroyed once its Animator reaches the "Base Layer.Done" state. Otherwise it is
 * destroyed after AnimationTime seconds.
 */
using UnityEngine;

public class AnimationBehavior : MonoBehaviour {

	public float AnimationTime;

	Animator anim;

	float TimeElapsed;
	float ScaleValue;
	// Use this for initialization
	void Start () {
		if(AnimationTime == 0)
		{
			float Scale = Random.Range(0.5f,1.5f);
			// A nonzero value from setScale replaces the random 0.5–1.5 scale, but only if
			// setScale runs before Start.
			if(ScaleValue != 0)
			{
				Scale = ScaleValue;
			}
			anim = GetComponent<Animator>();
			anim.transform.localScale = new Vector3(Scale, Scale);
			anim.transform.rotation = Quaternion.Euler(0, 0, Random.Range(0, 360));

		}
	}
	
	// Update is called once per frame
	void Update () {
		TimeElapsed += Time.deltaTime;
		if(AnimationTime == 0)
		{
			if(anim.GetCurrentAnimatorStateInfo(0).fullPathHash == Animator.StringToHash("Base Layer.Done"))
			{
				Destroy(gameObject);
			}
		}
		else
		{
			if(TimeElapsed >= AnimationTime)
			{
				Destroy(gameObject);
			}
		}
	}

	public void setScale(float inScale)
	{
		ScaleValue = inScale;
	}
}
