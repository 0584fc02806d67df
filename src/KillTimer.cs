using UnityEngine;
using Assets.Scripts;


/*
	This script controls the particle system that is on the traps itself and destroys everything once both
	timers have ran their course.
 */
[RequireComponent(typeof(ParticleSystem))]
public class KillTimer : MonoBehaviour, TimedBlock
{
    private ParticleSystem system;

    public float first_phase_time = 5.0f;           // How long does the warning effect last for
    public float second_phase_time = 10.0f;         // How long does the actual hit last for
    private Timer first_time;                       // Timer control
    private Timer second_time;                      // Timer control

    // Called once at the start of the instance 
    void Start() {
        system = GetComponent<ParticleSystem>();
        // Timer ids 0 and 1 are matched in timeIsUp. Both timers start together, so the second
        // phase time counts from spawn, not from the end of the warning.
        first_time = new Timer(0, first_phase_time, false, this);
        second_time = new Timer(1, second_phase_time, false, this);
    }

    // Called once upon every single frame
    void Update() {
        first_time.update();
        second_time.update();
    }

    /* You know the jig */
    public void timeIsUp(int id) {
        switch(id) {
            case 0:
                // Stopping emission lets particles that were already emitted finish.
                ParticleSystem.EmissionModule module = system.emission;
                module.enabled = false;
                break;

            case 1:
                // The object is destroyed once the second timer has run out.
                Destroy(gameObject);
                break;
        }
    }
}
