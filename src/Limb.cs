/*
 * Poses a limb through its RelativeJoint2D, turning a 0–1 fraction into an angular offset.
 */
using UnityEngine;

public class Limb : MonoBehaviour
{
    public float maxAngularOffset;

    private float targetAngularOffset;
    private RelativeJoint2D relativeJoint;

    private void Start()
    {
        relativeJoint = GetComponent<RelativeJoint2D>();
    }

    protected virtual void Update()
    {
        // Limbs without a joint still store the target but change nothing.
        if (relativeJoint != null)
        {
            relativeJoint.angularOffset = targetAngularOffset;
        }
    }

    public void SetTargetAngularOffset(float lerpAmount)
    {
        lerpAmount = Mathf.Clamp01(lerpAmount);
        // Inverted lerp: for example, maxAngularOffset 40 with lerpAmount 0.25 gives 30, and 1
        // gives 0.
        targetAngularOffset = Mathf.Lerp(maxAngularOffset, 0, lerpAmount);
    }
}
