using System;


namespace WelleNex.Common
{
    /// <summary>
    /// Represents a viewmodel for an execution timeout for waiting tasks
    /// in the view WaitForCloseView when they run in shutdown and reboot process.
    /// </summary>
    public class WaitForCloseVm : ViewModelBase
    {
        /// <summary>
        /// Specifies the shutdown type of application.
        /// </summary>
        public enum ShutdownType { Restart, Shutdown };

        /// <summary>
        /// Creates a new instance of the type WaitForCloseVM.
        /// </summary>
        public WaitForCloseVm(ShutdownType type)
        {
            Type = type;
            Init();
        }

        /// <summary>
        /// Gets or sets the shutdown type of application.
        /// </summary>
        public ShutdownType Type { get; set; }

        /// <summary>
        /// Is executed, when the viewmodel is in the windows designer.
        /// </summary>
        protected override void InitDesigner() { }

        /// <summary>
        /// Is executed, when the constructor of the viewmodel is called, if the viewmodel
        /// should be executed production.
        /// </summary>
        protected override void InitProduction()
        {
            BackgroundWorkerHandler.Subscribe(new ActiveChangeHandler(() =>
            {
                if (!BackgroundWorkerHandler.IsAnyWorkerActive)
                {
                    if (Type == ShutdownType.Shutdown)
                    {
                        //  Instruct application to close in windows.
                        App.Shutdown(false);
                    }
                    else
                    {
                        App.Restart(false);
                    }
                }
            }));
            if (!BackgroundWorkerHandler.IsAnyWorkerActive)
            {
                if (Type == ShutdownType.Shutdown)
                {
                    //  Instruct application to close in windows.
                    App.Shutdown(false);
                }
                else
                {
                    App.Restart(false);
                }
            }
        }
    }
}
