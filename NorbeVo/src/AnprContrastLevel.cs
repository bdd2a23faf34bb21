/*
 * Named integer contrast levels, visible to COM, used as native plate contrast settings.
 */
using System.Runtime.InteropServices;

namespace NorbeVo
{
    [ComVisible(true)]
    public class AnprContrastLevel
    {
        public const int LOW = 5;
        public const int MEDIUM = 10;
        public const int HIGH = 15;
    }
}
