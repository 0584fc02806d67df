/*
 * Plays a random voice clip of the chosen type from the scene's SoundBankScript when this object
 * collides, at most once per cooldown period. Update counts the cooldown down by frame time. A
 * collision only plays a clip once the cooldown has reached zero, and then resets it.
 */
using UnityEngine;

public class HitSound : MonoBehaviour {
    public enum Type { Curse, Taunt, Grunt, Struggle, Hat }

    private int own_side;
    public Type type;
    public int VoiceActor = 1;
    public float cooldown = 1.0f;
    private SoundBankScript sound_bank;
    private float cur_cooldown;

    void Start() {
        own_side = checkSide(gameObject.layer);
        sound_bank = FindObjectOfType<SoundBankScript>();
    }

    /// <summary>
    /// Layers 10 to 13 map to 0, 14 to 17 map to 1, and every other layer maps to 2.
    /// </summary>
    public int checkSide(int layer) {
        if(layer >= 10 && layer <= 13) {
            return 0;
        }
        else if(layer >= 14 && layer <= 17) {
            return 1;
        }
        else {
            return 2;
        }
    }

    void OnCollisionEnter2D() {
        if(sound_bank == null) {
            Debug.Log("Cannot play sound, no sound bank found");
            return;
        }

        AudioSource source = null;
        if(cur_cooldown <= 0.0f) {
            switch(type) {
                case Type.Curse:
                    source = sound_bank.getRandomCurse(VoiceActor);
                    break;
                case Type.Grunt:
                    source = sound_bank.getRandomGrunt(VoiceActor);
                    break;
                case Type.Taunt:
                    source = sound_bank.getRandomTaunt(VoiceActor);
                    break;
                case Type.Struggle:
                    source = sound_bank.getRandomStruggle(VoiceActor);
                    break;
                case Type.Hat:
                    source = sound_bank.getRandomHat(VoiceActor);
                    break;
            }

            if(source != null) {
                source.Play();
            }

            // The cooldown restarts even when the bank returned no clip, so a missing sound still
            // blocks the next attempt for cooldown seconds.
            cur_cooldown = cooldown;
        }
    }

    void Update() {
        if(cur_cooldown > 0.0f) {
            cur_cooldown -= Time.deltaTime;
        }
    }
}
