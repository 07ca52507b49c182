/*
 * Simulates a serial write: it marks the item in progress, starts a thread that sets it to Done
 * after 3000 ms if it is still in progress, and blocks while polling the item's status.
 */
using System.Threading;
using At.Application.Elf2Serwis.Languages;

using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Panel.SerialOperations.Model.Enums;
using At.Application.Elf2Serwis.Panel.SerialOperations.Views;

namespace At.Application.Elf2Serwis.Services
{
    public class SerialOperationsServiceSymulation
    {
        public void WriteData(SerialOperationItemBaseViewModel item)
        {
            item.Status = SerialOperationStatus.Progress;

            var thread = new Thread(() =>
            {
                Thread.Sleep(3000);
                if (item.Status == SerialOperationStatus.Progress)
                    item.Status = SerialOperationStatus.Done;
            });
            thread.Start();
            WateForReplay(item);
        }

        /// <summary>
        /// The wait gives up after 2500 ms, before the 3000 ms thread wakes, so under normal timing
        /// the item ends as Fail with the transmission-settings error, and the thread then finds
        /// Fail and leaves it unchanged.
        /// </summary>
        private void WateForReplay(SerialOperationItemBaseViewModel item)
        {
            var startTime = System.DateTime.Now;
            while (item.Status == SerialOperationStatus.Progress)
            {
                if (System.DateTime.Now.Subtract(startTime).TotalMilliseconds > 2500)
                {
                    item.Status = SerialOperationStatus.Fail;
                    item.ErrorList = LanguageManager.Current.GetString("Error__BadTransmisionSetings");
                }
                Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
            }



        }


    }

}
