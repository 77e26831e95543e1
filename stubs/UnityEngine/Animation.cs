// Stand-in for UnityEngine.Animation: every clip is blank, so a clip started by Play is playing in
// the frame it was started and has ended by the next one.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        private int m_playFrame = -1;
        private string m_clip;

        public bool isPlaying { get { return m_playFrame == EngineHost.s_frame; } }

        public bool Play()
        {
            return Play(null);
        }

        public bool Play(string animation)
        {
            m_clip = animation;
            m_playFrame = EngineHost.s_frame;
            return true;
        }

        public bool IsPlaying(string name)
        {
            return isPlaying && m_clip == name;
        }

        public void Stop()
        {
            m_playFrame = -1;
        }

        // A blank clip has no time to rewind and no pose to sample.
        public void Rewind()
        {
        }

        public void Sample()
        {
        }
    }
}
