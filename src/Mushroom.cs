/*
 * Plant variant that shows health by scaling each limb's parent between limbMinScale and
 * limbMaxScale.
 */
using UnityEngine;

public class Mushroom : Plant
{
    public float limbMaxScale;
    public float limbMinScale;

    public override void ModelByHealth()
    {
        // scale limb GameObjects
        foreach (Limb limb in limbs)
        {
            float scale = Mathf.Lerp(limbMinScale, limbMaxScale, health/100);
            limb.transform.parent.transform.localScale = new Vector3(scale, scale, 1);
        }
    }
}
