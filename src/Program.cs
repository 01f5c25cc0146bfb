/*
 * Entry point; the Starter constructor runs the whole clipboard compile cycle.
 */
using System;
using System.Windows.Forms;

namespace ObtaNo
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            new Starter();
        }
    }
}
