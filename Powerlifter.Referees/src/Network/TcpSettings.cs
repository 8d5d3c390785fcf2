/*
 * Holds three tri-state settings received from the remote side. UpdateProperty maps names
 * case-insensitively onto the properties. Change notifications go through the owning Dispatcher
 * when there is one.
 */
using System;
using System.ComponentModel;

using Powerlifter.Binding;

namespace Powerlifter.Referees.Network {

    public class TcpSettings : INotifyPropertyChanged {

        #region Constructors / Initialization

        internal TcpSettings(Dispatcher owner) {
            m_Owner = owner;
        }

        #endregion


        #region Public Properties

        /// <summary>
        /// Null means no value has been received. Setting an equal value returns early, so no event
        /// fires.
        /// </summary>
        public Boolean? ColorCards {
            get { return m_ColorCards; }
            set {
                if (value == m_ColorCards)
                    return;
                m_ColorCards = value;
                OnPropertyChanged("ColorCards");
            }
        }

        public Boolean? PointsForTechnique {
            get { return m_PointsForTechnique; }
            set {
                if (value == m_PointsForTechnique)
                    return;
                m_PointsForTechnique = value;
                OnPropertyChanged("PointsForTechnique");
            }
        }

        public Boolean? RefereeAsTimekeeper {
            get { return m_RefereeAsTimekeeper; }
            set {
                if (value == m_RefereeAsTimekeeper)
                    return;
                m_RefereeAsTimekeeper = value;
                OnPropertyChanged("RefereeAsTimekeeper");
            }
        }

        #endregion


        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns early when there are no subscribers. With an owner, the event is passed to its
        /// FireEvent; otherwise it is invoked directly on the current thread.
        /// </summary>
        private void OnPropertyChanged(String propertyName) {
            if (PropertyChanged == null) return;

            var args = new PropertyChangedEventArgs(propertyName);

            if (m_Owner != null)
                m_Owner.FireEvent(PropertyChanged, this, args, false);
            else
                PropertyChanged(this, args);
        }

        #endregion


        /// <summary>
        /// Unknown names are ignored. Each value is converted with ChangeType to a nullable
        /// Boolean, for example "true" to true.
        /// </summary>
        internal void UpdateProperty(String name, String value) {
            if (String.Compare(name, "ColorCards", true) == 0) {
                this.ColorCards = value.ChangeType<Boolean?>();

            } else if (String.Compare(name, "PointsForTechnique", true) == 0) {
                this.PointsForTechnique = value.ChangeType<Boolean?>();

            } else if (String.Compare(name, "RefereeAsTimekeeper", true) == 0) {
                this.RefereeAsTimekeeper = value.ChangeType<Boolean?>();
            }
        }

        private Dispatcher m_Owner = null;

        // Vsota miscellaneous parametrov
        private Boolean? m_ColorCards = null;
        private Boolean? m_PointsForTechnique = null;
        private Boolean? m_RefereeAsTimekeeper = null;
    }
}
