/*
 * Callback that Timer invokes with its own id once its countdown reaches zero.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public interface TimedBlock
    {
        void timeIsUp(int id);
    }
}
