/*
 * Runs a concurrency test of log-in and log-out against a server on localhost. Main queues eight
 * thread-pool work items and then blocks until each one has signalled its own ManualResetEvent.
 * Each work item makes its own DradaVel.Manager and logs in and out 100 times, with random pauses
 * between rounds. Message boxes mark the start and end of the run and report any login or logout
 * error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting;
using System.Threading;
using System.Windows.Forms;

namespace PelvaTor
{
    internal class TestMain
    {
        /// <summary>
        /// WaitHandle.WaitAll on more than one handle throws on an STA thread, so Main has to run
        /// in the multithreaded apartment.
        /// </summary>
        [MTAThread()]
        public static void Main()
        {
            MessageBox.Show("RUN Test");
            List<WaitHandle> allWaitHandles = new List<WaitHandle>();
            for (int i = 0; i < 8; i++)
            {
                // The event starts unsignaled, and each work item gets its own. WaitAll accepts at
                // most 64 handles, and eight is well within that.
                ManualResetEvent me = new ManualResetEvent(false);
                allWaitHandles.Add(me);
                // The loop index goes in as the state argument and is cast back inside, so each
                // work item receives its own value from 0 to 7.
                ThreadPool.QueueUserWorkItem(new WaitCallback(x =>
                {
                    try
                    {
                        TestMain.Test((int)x);
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        // Set runs in finally, so a work item that throws still releases WaitAll
                        // and Main cannot hang.
                        me.Set();
                    }
                }), i);
            }
            WaitHandle.WaitAll(allWaitHandles.ToArray());
            MessageBox.Show("END Test");
        }

        private static void Test(int x)
        {
            // Each call owns one manager, which is disposed after all 100 rounds.
            using (DradaVel.Manager clManager = new DradaVel.Manager())
            {
                clManager.AllowNonCompatibleLogin = true;
                clManager.UseSSL = false;
                clManager.UseDefaults = true;

                String sErrorMessage;
                Random random = new Random();
                for (int i = 0; i < 100; i++)
                {
                    if (clManager.Login("localhost", "API", "", out sErrorMessage))
                    {
                        // A nonzero return is treated as an error code and turned into text for
                        // the message box.
                        int iErrorCode = clManager.Logout();
                        if (iErrorCode != 0)
                        {
                            sErrorMessage =clManager.GetErrorMessage(iErrorCode);
                            MessageBox.Show(sErrorMessage, "Logout");
                        }
                    }
                    else
                    {
                        MessageBox.Show(sErrorMessage, "Login");
                    }

                    // The pause is 0 to 99 milliseconds.
                    Thread.Sleep(random.Next(100));
                }
            }

        }
    }
}
