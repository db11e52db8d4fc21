using UnityEngine;

/// <summary>
/// Lets the spoon carry one scoop from a source to a target. Each FixedUpdate either loads the
/// spoon from a nearby source or drops its load on the nearest inactive target. When the scoop
/// count equals the number of targets, the configured method is invoked by name.
/// </summary>
public class ScoopingScreen : MonoBehaviour    
{
    public Transform[] sources;
    public Transform[] targets;
    public MakeObjectDraggable spoonScript;
    public float mindist = 0.5f;
	public Transform spoonIcecream;
	public MonoBehaviour scriptToCallWhenAdded;
	public string methodToCallWhenAdded;
	private bool isLoaded;
    private int count=0;
    // Use this for initialization
    void Start () 
	{
		// Targets start hidden, and activating a target marks it as filled.
		spoonIcecream.GetComponent<Renderer>().enabled=false;
        for(int i=0;i<targets.Length; i++)
            targets[i].gameObject.SetActive(false);
	}

	void FixedUpdate()
	{
		if (isLoaded) 
        {
            for(int i = 0;i<targets.Length;i++)
            {
                // A target that is already active is skipped, so it cannot be filled twice.
                if (targets[i].gameObject.activeSelf)
                    continue;
                float dist = Vector2.Distance(spoonIcecream.position, targets[i].position);
                if (dist < mindist && isLoaded) {
				    // Clearing the flag keeps the later targets in the loop from taking this drop too.
				    isLoaded = false;
                    targets[i].gameObject.SetActive(true);
				    spoonIcecream.GetComponent<Renderer>().enabled=false;
				    OnScoopAdded();
                }
			}
		} 
        else 
        {
            for(int i = 0;i<sources.Length;i++)
            {
                float dist = Vector2.Distance(spoonIcecream.position, sources[i].position);
                // The !isLoaded check means only the first nearby source is taken in a step.
                if (dist < mindist && !isLoaded) 
                {
				    isLoaded = true;
				    // The used source is moved far out of reach so that it cannot be scooped
				    // again.
				    sources[i].position = new Vector3 (1000, 1000, 1000);
				    spoonIcecream.GetComponent<Renderer>().enabled=true;
			    }
            }
    }
    }

	void OnScoopAdded()
	{
        count++;
        if(count == targets.Length)
        {
            // Invoke with a delay of 0 calls the named method on the assigned script once every
            // target is filled.
            scriptToCallWhenAdded.Invoke(methodToCallWhenAdded,0);
        }
	}
}
