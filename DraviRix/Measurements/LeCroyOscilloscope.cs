/*
 * Declares an empty class with no members, state or behaviour.
 */
using System.Windows.Forms;

using DraviRix.Utilities;

namespace DraviRix.Measurements
{
    public class LeCroyOscilloscope
    {
    }
}
