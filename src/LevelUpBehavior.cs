using UnityEngine;

/// <summary>
/// Destroys its own GameObject once TimeIn seconds have passed since Start.
/// </summary>
public class LevelUpBehavior : MonoBehaviour {

	public float TimeIn;

	private float ElapsedTime;

    // Use this for initialization
    void Start () {

		ElapsedTime = 0;

    }

    // Update is called once per frame
    void Update () {

		ElapsedTime += Time.deltaTime;

		if (ElapsedTime >= TimeIn)
		{
			Destroy(this.gameObject);
		}

    }
}
