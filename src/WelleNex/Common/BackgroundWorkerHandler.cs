using System;

namespace WelleNex.Common
{
    public delegate void ActiveChangeHandler();

    /// <summary>
    /// Zählt die laufenden Hintergrund-Speichervorgänge; das Programm wartet beim Beenden, bis keiner mehr läuft.
    /// </summary>
    public static class BackgroundWorkerHandler
    {
        /// <summary>
        /// Guards _aktive only; the handlers are called after it is released, so a handler never
        /// runs while Sperre is held.
        /// </summary>
        private static readonly object Sperre = new object();

        /// <summary>
        /// Sperre, unter der ein Speichervorgang wartet, bis keiner mehr läuft, und sich dann anmeldet.
        /// </summary>
        public static readonly object StartSperre = new object();
        private static int _aktive;
        private static event ActiveChangeHandler ActiveChanged;

        public static bool IsAnyWorkerActive
        {
            get
            {
                lock (Sperre)
                {
                    return _aktive > 0;
                }
            }
        }

        /// <summary>
        /// Meldet den Handler an; er wird bei jedem Start und Ende eines Vorgangs aufgerufen.
        /// </summary>
        public static void Subscribe(ActiveChangeHandler handler)
        {
            ActiveChanged += handler;
        }

        public static void Activate()
        {
            lock (Sperre)
            {
                _aktive++;
            }
            Melden();
        }

        public static void End()
        {
            lock (Sperre)
            {
                // A surplus End leaves the count at zero instead of going negative, so
                // IsAnyWorkerActive stays false.
                if (_aktive > 0)
                {
                    _aktive--;
                }
            }
            Melden();
        }

        private static void Melden()
        {
            // Local copy, so the delegate tested for null is the one that is invoked.
            var handler = ActiveChanged;
            if (handler != null)
            {
                handler();
            }
        }
    }
}
