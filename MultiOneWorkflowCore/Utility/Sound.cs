using System.Media;

namespace Utility
{
    /// <summary>
    /// The sounds that tell the operator how a step went.
    /// </summary>
    public interface IMakeSound
    {
        void Success();

        void Failure();
    }

    /// <summary>
    /// Plays the system's sounds: the asterisk for a success, the hand (critical stop) for a failure.
    /// </summary>
    public class Sound : IMakeSound
    {
        public void Success()
        {
            SystemSounds.Asterisk.Play();
        }

        public void Failure()
        {
            SystemSounds.Hand.Play();
        }
    }
}
