/*
 * Base plant: health decays each frame, leaves add to it, and limbs are posed from it. At 100 it
 * spawns a burst, reports a bloom to MainManager and destroys itself. At 0 it starts a single fade
 * coroutine, which then reports a death and destroys it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Plant : MonoBehaviour
{
    [Range(0, 100)] public float health;
    public float sunGrowRate;
    public float decayRate;

    GameObject sun;
    ParticleSystem particleSystem;
    bool dying;

    public List<Limb> limbs;
    public GameObject burst;
    public GameObject deathBurst;

    private void Awake()
    {
        // store references
        sun = FindObjectOfType<Sun>().gameObject;
        particleSystem = GetComponent<ParticleSystem>();
        // Appends to the serialized list, so Inspector entries stay alongside found children.
        foreach (Limb limb in GetComponentsInChildren<Limb>())
        {
            limbs.Add(limb);
        }
    }

    public virtual void Update()
    {
        // kill if health is depleted
        if (health <= 0 && !dying)
        {
            // Health stays clamped at 0 during the fade, so this flag stops a new coroutine from
            // starting every frame.
            dying = true;
            StartCoroutine(Die());
        }

        // spawn burst and delete self if fully grown
        if (health >= 100)
        {
            // Destroy is deferred, so the rest of this Update still runs once.
            Instantiate(burst, transform.position, Quaternion.identity);
            FindObjectOfType<MainManager>().PlantBloomed();
            Destroy(gameObject);
        }

        // decay health over time
        health -= decayRate * Time.deltaTime;
        health = Mathf.Clamp(health, 0, 100);

        ModelByHealth();
    }

    public virtual void ModelByHealth()
    {
        // render limbs directly reactive to health
        foreach (Limb limb in limbs)
        {
            // Full health gives offset 0, and empty health gives maxAngularOffset.
            limb.SetTargetAngularOffset(health / 100);
        }
    }

    IEnumerator Die()
    {
        // gradually fade plant away before cleanup
        for (float a = 1; a >= 0; a -= .05f)
        {
            foreach (var renderer in GetComponentsInChildren<SpriteRenderer>())
            {
                renderer.color = new Color(renderer.color.r, renderer.color.g, renderer.color.b, a);
            }
            yield return null;
        }

        // spawn death burst and delete self
        Instantiate(deathBurst, transform.position, Quaternion.identity);
        FindObjectOfType<MainManager>().PlantDied();
        Destroy(gameObject);
    }
}
