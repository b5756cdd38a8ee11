/*
 * Grows the level around the player: the first trigger entry fills the four neighbouring cells, 10
 * units away, with random block prefabs and adds points, plus time when bonus is set.
 */
using UnityEngine;

public class generation : MonoBehaviour {
	
	bool use;
	public bool bonus;
	public GameObject Glob;
	public Global globvar;
	public GameObject freeBlock;
	public GameObject oneBlock;
	public GameObject twoBlock;
	public GameObject bonusBlock;
	
	void Start () {
		transform.parent.gameObject.name = transform.parent.gameObject.name.Replace("(Clone)", "");
		Glob = GameObject.FindGameObjectWithTag("Global");
		globvar = Glob.GetComponent<Global>();
	}
	
	void OnTriggerEnter() {
		if (!use) {
			Gen (new Vector3(transform.position.x - 10f,0,transform.position.z),1f);
			Gen (new Vector3(transform.position.x + 10f,0,transform.position.z),1f);
			Gen (new Vector3(transform.position.x,0,transform.position.z+ 10f),1f);
			Gen (new Vector3(transform.position.x,0,transform.position.z- 10f),1f);
			globvar.Points += globvar.plusPoint;
			if (bonus) { globvar.gameTime += globvar.plusMinute; }
			}
		// This is set outside the check, so later entries add no blocks or points.
		use = true;
	}
	void Gen(Vector3 center, float radius) {
	Collider[] cols = Physics.OverlapSphere(center,radius);
		// A cell is filled only if nothing overlaps a 1-unit sphere at its centre, so existing
		// blocks are not duplicated.
		if (cols.Length == 0)
		{
			// Integer Random.Range excludes its upper bound, so i is 0 to 8, and 8 picks the bonus
			// block.
			int i = Random.Range(0,9);
			if(i==0 || i==5 || i==7)
			{
			Instantiate(freeBlock,center,Quaternion.identity);
			}
			if(i==1 || i==3 || i==9)
			{
			Instantiate(oneBlock,center,Quaternion.identity);
			}
			if(i==2 || i==4 || i==6)
			{
			Instantiate(twoBlock,center,Quaternion.identity);
			}
			if(i==8)
			{
			Instantiate(bonusBlock,center,Quaternion.identity);
			}
		}
	}
}
