/*
 * Keeps a capped, oldest-first list of blood particle systems, each with a damage weight. Every
 * frame it adds up the weights of the systems that are still emitting and stores the sum in
 * bleeder_damage. Bleeder calls addBleeder when a hit spawns blood, getDamage returns that frame's
 * total, and stopAllBlood stops every tracked effect. The two lists are parallel: index i in one
 * matches index i in the other, so every add or removal must change both.
 */
using UnityEngine;
using System.Collections.Generic;

public class BleedController : MonoBehaviour {
    private List<ParticleSystem> particle_systems;
    private List<float> weights;
    public int bleeder_count;
    public float bleeder_damage;
    public int max_bleeders = 5;

    // Use this for initialization
    void Start() {
        particle_systems = new List<ParticleSystem>();
        weights = new List<float>();
        bleeder_count = 0;
        bleeder_damage = 0.0f;

    }

    // Update is called once per frame
    void Update() {
        if(particle_systems.Count != weights.Count) {
            Debug.Log("Mismatching counts of particles systems and weights in {" + name + "}");
        }

        bleeder_damage = 0.0f;

        // Iterating backwards lets destroyed entries be removed by index without skipping the
        // entry that would shift into their place.
        for(int i = particle_systems.Count - 1; i >= 0; i--) {
            if(particle_systems[i] == null) {
                particle_systems.RemoveAt(i);
                weights.RemoveAt(i);
                continue;
            }


            // Every live entry counts toward bleeder_count, but only systems whose emission module
            // is enabled add their weight to the damage.
            if(particle_systems[i].emission.enabled) {
                bleeder_damage += weights[i];
            }
        }

        bleeder_count = particle_systems.Count;
    }

    public void stopAllBlood() {
        // Do not work if disabled
        if(!this.enabled) {
            return;
        }

        if(particle_systems == null) {
            Debug.Log("Tried to stop all blood from a null list");
            return;
        }

        foreach(ParticleSystem blood in particle_systems) {
            if(blood != null) {
                blood.Stop();
            }
        }
    }

    public float getDamage() {
        return bleeder_damage;
    }

    public void addBleeder(GameObject bleeder, float weight) {
        // GameObject needs a component of "ParticleSystem" to be added to the list.
        ParticleSystem system = bleeder.GetComponent<ParticleSystem>();
        if(system == null) {
            Debug.Log("Cannot add a bleeder, {" + name + "} GameObject does not have a particle system.");
            return;
        }

        // If there is too many bleeders, remove the oldest
        if(particle_systems.Count >= max_bleeders) {
            if(particle_systems[0] != null) {
                particle_systems[0].Stop();
            }
            particle_systems.RemoveAt(0);
            weights.RemoveAt(0);
        }

        particle_systems.Add(system);
        weights.Add(weight);
    }
}
