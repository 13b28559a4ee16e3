/*
 * Keeps the jailed bird inside the cage and, when the level ends, flies it along the spawn points.
 */
using UnityEngine;

public class FlyTheBird : MonoBehaviour {

	public Transform [] SpawnTransforms;

	Vector3 [] SpawnPositions;


	GameObject jailedBird ;
	void Start () {

		// Positions are copied once here, so moving the spawn transforms later doesn't change the
		// path.
		SpawnPositions = new Vector3[SpawnTransforms.Length];

		for(int i = 0 ; i < SpawnTransforms.Length ; i++)
		{
			SpawnPositions[i] = new Vector3(SpawnTransforms[i].position.x,
			                               SpawnTransforms[i].position.y,
			                               SpawnTransforms[i].position.z);
		}

		jailedBird = GameObject.FindGameObjectWithTag("JailedBird");

		if(jailedBird == null)
		{
			Debug.Log("No jailed bird");
		}

		GameObject cage = GameObject.Find("Cage");

		// Parenting to the cage with a zero local position puts the bird at the cage's centre
		// before it eases to the first spawn point.
		jailedBird.transform.parent = cage.transform;
		jailedBird.transform.localPosition = new Vector3(0,0,0);

		iTween.MoveTo(jailedBird,SpawnPositions[0],0.1f);
	}

	public void FlyTheJailedBird()
	{
		Animator animator = jailedBird.GetComponent<Animator>();
		animator.SetTrigger("Fly");
		// After 0.5 s the bird follows a path through every spawn point, taking 6 s.
		iTween.MoveTo (jailedBird,iTween.Hash("path", SpawnPositions, "delay", 0.5f, "time", 6));



	}

}
