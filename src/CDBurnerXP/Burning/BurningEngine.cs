using System;
using MisaFen.StarBurnX;

namespace CDBurnerXP.Burning
{
    /// <summary>
    /// Holds the program's one StarBurnX engine, made on first use.
    /// </summary>
    internal static class BurningEngine
    {
        private static StarBurnX m_StarBurnEngine = null;

        public static StarBurnX StarBurnEngine
        {
            get
            {
                if (m_StarBurnEngine == null)
                {
                    m_StarBurnEngine = new StarBurnX();
                }
                return m_StarBurnEngine;
            }
        }

        /// <summary>
        /// The engine's transport; "-device:" may have made the engine before "-sptd" sets this,
        /// so it is handed to that engine rather than kept for a later one.
        /// </summary>
        public static STARBURN_TRANSPORT DeviceDriver
        {
            get { return StarBurnEngine.Transport; }
            set { StarBurnEngine.Transport = value; }
        }
    }
}
