/*
 * Plays a random taunt for the given voice from the scene's SoundBankScript at randomized
 * intervals, counting delay_left down each frame.
 */
using UnityEngine;

public class RandomTaunter : MonoBehaviour {

    SoundBankScript sound_bank;
    public int VoiceActress;

    public float Delay;
    public float MaxDeviation;
    float delay_left;


    // Use this for initialization
    void Start () {
        delay_left = getRandomStartDelay();
        sound_bank = FindObjectOfType<SoundBankScript>();
        if(sound_bank == null) {
            Debug.LogError("RandomTaunter will not work, soundbank was not found in the scene.");
        }
    }

    /// <summary>
    /// The first delay falls anywhere from 0 to Delay + MaxDeviation, e.g. 0 to 7 s for Delay 5 and
    /// MaxDeviation 2.
    /// </summary>
    public float getRandomStartDelay() {
        return Random.value * (Delay + MaxDeviation);
    }

    /// <summary>
    /// Later delays are Delay ± MaxDeviation / 2, e.g. 4 to 6 s for the same values.
    /// </summary>
    public float getRandomizedFollowingDelay() {
        return Delay + (Random.value - 0.5f) * MaxDeviation;
    }

    // Update is called once per frame
    void Update () {
        if(sound_bank == null) {
            return;
        }

		if(delay_left <= 0.0f) {
            AudioSource source = sound_bank.getRandomTaunt(VoiceActress);

            // If the bank returns no clip, the delay is not reset, so another attempt is made on
            // the next frame.
            if(source != null) {
                source.Play();
                delay_left = getRandomizedFollowingDelay();
            }
        }
        else {
            delay_left -= Time.deltaTime;
        }
	}
}
