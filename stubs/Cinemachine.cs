// Stand-in for the Cinemachine package: the brain's default blend time that src/ sets; it moves no
// camera.
using UnityEngine;

namespace Cinemachine
{
    public struct CinemachineBlendDefinition
    {
        public float m_Time;
    }

    public class CinemachineBrain : Behaviour
    {
        public CinemachineBlendDefinition m_DefaultBlend;
    }
}
