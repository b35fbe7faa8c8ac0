// Replacement of the maker's framework (kairo.common.cfg): the flags that the game reads.
namespace kairo.common.cfg
{
    public class Config
    {
        public static bool DEBUG = false;

        public static bool TRIAL_VERSION = false;
    }
}
