/*
 * Entry point that loads settings, parses the arguments, can switch the burning engine to the SPTD
 * transport, and then dispatches the chosen command to Commands. Parse errors and a missing SPTD
 * driver print a message and return -1. A COMException from a command prints its code in hex and
 * returns that code. Otherwise the process returns Environment.ExitCode. The transport is set
 * after parsing but before any command runs.
 */
using System;
using System.Linq;
using CDBurnerXP.Burning;
using System.Runtime.InteropServices;
using MisaFen.StarBurnX;
using CDBurnerXP.CommandLine;

namespace CDBurnerXP
{
    class Program
    {
        static int Main(string[] args)
        {
            CommandLineOptions options = null;
            ApplicationSettings.Load();

            try
            {
                options = new CommandLineOptions(args);
            }
            catch (ArgumentNullException)
            {
                Console.WriteLine("No command line arguments given.");
                // Argument errors return -1, like a missing SPTD driver, so scripts see the failure.
                return -1;
            }
            catch (ArgumentException ex)
            {
                // ParamName is "device" for a bad device value, or the repeated key.
                Console.WriteLine("The following command line argument is invalid: " + ex.ParamName);
                return -1;
            }

            // The flag must be written exactly as "-sptd", because flags are stored unchanged.
            if (options.Flags.Contains("-sptd"))
            {
                // A separate engine instance is created only for this check, and only its boolean
                // result decides the outcome.
                StarBurnX tmpEngine = new StarBurnX();
                byte sptdDriverVersion;
                byte isSptdActive;
                if (tmpEngine.CheckSPTDDriver(out sptdDriverVersion, out isSptdActive))
                {
                    BurningEngine.DeviceDriver = STARBURN_TRANSPORT.STRA_SPTD;
                }
                else
                {
                    Console.WriteLine("SPTD driver is not installed.");
                    return -1;
                }
            }

            try
            {
                switch (options.Command)
                {
                    case Command.ListDrives:
                        Commands.ListDrives();
                        break;
                    case Command.Erase:
                        Commands.Erase(options.DeviceIndex);
                        break;
                    case Command.Load:
                        Commands.Load(options.DeviceIndex);
                        break;
                    case Command.BurnData:
                        Commands.BurnData(options.DeviceIndex, options);
                        break;
                    case Command.BurnAudio:
                        Commands.BurnAudio(options.DeviceIndex, options);
                        break;
                    case Command.BurnVideo:
                        Commands.BurnVideo(options.DeviceIndex, options);
                        break;
                    case Command.BurnIso:
                        Commands.BurnIso(options.DeviceIndex, options);
                        break;
                    case Command.WaitForDisc:
                        Commands.WaitForDisc(options.DeviceIndex);
                        break;
                    // Eject and any other value that has no case of its own end here; an
                    // unrecognised command name has already become ListDrives.
                    default:
                        Commands.Eject(options.DeviceIndex);
                        break;
                }
            }
            catch (COMException ex)
            {
                // The COM error code is printed in hex and also becomes the process exit code.
                Console.WriteLine("An error (" + ex.ErrorCode.ToString("X") + ") occured while executing the command: " + ex.Message);
                return ex.ErrorCode;
            }

            // A command that refused its arguments has set the exit code.
            return Environment.ExitCode;
        }
    }
}
