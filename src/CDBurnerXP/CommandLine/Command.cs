/*
 * Names the operations the tool accepts; the first argument is matched against these names.
 */
namespace CDBurnerXP.CommandLine
{
    public enum Command
    {
        ListDrives = 0,
        Eject = 1,
        Load = 2,
        BurnData = 3,
        BurnAudio = 4,
        BurnVideo = 5,
        Erase = 6,
        BurnIso = 7,
        WaitForDisc = 8,
    }
}
