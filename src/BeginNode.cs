/*
 * Opens through the base Node; private CloseNode closes with false.
 */
using UnityEngine;

public class BeginNode : Node {    
    public Animator anim;

	public override void Open() {
        base.Open();
	}
	
    private void CloseNode()
    {
        Close(false);
    }
}
