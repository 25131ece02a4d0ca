/*
 * Leaf limb that feeds its plant: each frame it raycasts toward the sun, and if nothing is hit, it
 * raises plant health by sunGrowRate per second.
 */
using UnityEngine;

public class Leaf : Limb
{
    Plant plant;
    GameObject sun;

    private void Awake()
    {
        this.plant = GetComponentInParent<Plant>();
        this.sun = FindObjectOfType<Sun>().gameObject;
    }

    protected override void Update()
    {
        base.Update();
        RaycastHit2D hit = Physics2D.Raycast(transform.position, sun.transform.position - transform.position, Vector2.Distance(sun.transform.position, transform.position));
        if (!hit)
        {
            plant.health += plant.sunGrowRate * Time.deltaTime;
            // Clamped to 0–100, the same range Plant keeps, so Plant's bloom check at 100 can
            // fire.
            plant.health = Mathf.Clamp(plant.health, 0, 100);
        }
    }
}
