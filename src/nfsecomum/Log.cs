using System;
using System.IO;

namespace nfsecomum
{
    /// <summary>
    /// The integrator's log: one file in the working directory, each line stamped with date and time.
    /// </summary>
    public static class Log
    {
        const String ARQUIVO = "integrador_nfse.log";

        private static readonly object trava = new object();

        public static void WriteLine(string linha)
        {
            lock (trava)
            {
                File.AppendAllText(ARQUIVO, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + linha + Environment.NewLine);
            }
        }
    }
}
