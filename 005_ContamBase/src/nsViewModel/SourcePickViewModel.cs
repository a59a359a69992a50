namespace ContamBase.nsViewModel
{
    /// <summary>
    /// ViewModel for the SourcePick dialogue.
    /// </summary>
    public class SourcePickViewModel : ViewModelBase
    {
        #region Availability Booleans
        private bool constant;
        /// <summary>
        /// Gets/Sets whether a constant source is possible (is button enabled).
        /// </summary>
        public bool Constant
        {
            get { return constant; }
            set
            {
                this.constant = value;
                OnPropertyChanged("Constant");
            }
        }

        private bool burst;
        /// <summary>
        /// Gets/Sets whether a burst source is possible (is button enabled).
        /// </summary>
        public bool Burst
        {
            get { return burst; }
            set
            {
                this.burst = value;
                OnPropertyChanged("Burst");
            }
        }

        private bool pressure;
        /// <summary>
        /// Gets/Sets whether a pressure-driven source is possible (is button enabled).
        /// </summary>
        public bool Pressure
        {
            get { return pressure; }
            set
            {
                this.pressure = value;
                OnPropertyChanged("Pressure");
            }
        }

        private bool depVel;
        /// <summary>
        /// Gets/Sets whether a deposition velocity sink is possible (is button enabled).
        /// </summary>
        public bool DepVel
        {
            get { return depVel; }
            set
            {
                this.depVel = value;
                OnPropertyChanged("DepVel");
            }
        }

        private bool cutoff;
        /// <summary>
        /// Gets/Sets whether a cutoff sink is possible (is button enabled).
        /// </summary>
        public bool Cutoff
        {
            get { return cutoff; }
            set
            {
                this.cutoff = value;
                OnPropertyChanged("Cutoff");
            }
        }

        private bool depRate;
        /// <summary>
        /// Gets/Sets whether a deposition rate sink is possible (is button enabled).
        /// </summary>
        public bool DepRate
        {
            get { return depRate; }
            set
            {
                depRate = value;
                OnPropertyChanged("DepRate");
            }
        }

        private bool decay;
        /// <summary>
        /// Gets/Sets whether a decay rate sink is possible (is button enabled).
        /// </summary>
        public bool Decay
        {
            get { return decay; }
            set
            {
                this.decay = value;
                OnPropertyChanged("Decay");
            }
        }

        private bool depResusp;
        /// <summary>
        /// Gets/Sets whether a deposition/resuspension source is possible (is button enabled).
        /// </summary>
        public bool DepResusp
        {
            get { return depResusp; }
            set
            {
                this.depResusp = value;
                OnPropertyChanged("DepResusp");
            }
        }

        private bool bLD;
        /// <summary>
        /// Gets/Sets whether a brownian deposition sink is possible (is button enabled).
        /// </summary>
        public bool BLD
        {
            get { return bLD; }
            set
            {
                bLD = value;
                OnPropertyChanged("BLD");
            }
        }

        private bool super;
        /// <summary>
        /// Gets/Sets whether a super source is possible (is button enabled).
        /// </summary>
        public bool Super
        {
            get { return super; }
            set
            {
                this.super = value;
                OnPropertyChanged("Super");
            }
        }

        private bool powerLaw;
        /// <summary>
        /// Gets/Sets whether a power law clean sink is possible (is button enabled).
        /// </summary>
        public bool PowerLaw
        {
            get { return powerLaw; }
            set
            {
                this.powerLaw = value;
                OnPropertyChanged("PowerLaw");
            }
        }

        private bool peak;
        /// <summary>
        /// Gets/Sets whether a diurnal peak source is possible (is button enabled).
        /// </summary>
        public bool Peak
        {
            get { return peak; }
            set
            {
                this.peak = value;
                OnPropertyChanged("Peak");
            }
        }
        #endregion

        #region Enabling Booleans
        private bool constantEnabled = true;
        /// <summary>
        /// Gets/Sets whether the constant source button is enabled to be pressed.
        /// </summary>
        public bool ConstantEnabled
        {
            get { return constantEnabled; }
            set
            {
                this.constantEnabled = value;
                OnPropertyChanged("ConstantEnabled");
            }
        }

        private bool burstEnabled = true;
        /// <summary>
        /// Gets/Sets whether the burst source button is enabled to be pressed.
        /// </summary>
        public bool BurstEnabled
        {
            get { return burstEnabled; }
            set
            {
                this.burstEnabled = value;
                OnPropertyChanged("BurstEnabled");
            }
        }

        private bool pressureEnabled = true;
        /// <summary>
        /// Gets/Sets whether the pressure-driven source button is enabled to be pressed.
        /// </summary>
        public bool PressureEnabled
        {
            get { return pressureEnabled; }
            set
            {
                this.pressureEnabled = value;
                OnPropertyChanged("PressureEnabled");
            }
        }

        private bool depVelEnabled = true;
        /// <summary>
        /// Gets/Sets whether the deposition velocity sink button is enabled to be pressed.
        /// </summary>
        public bool DepVelEnabled
        {
            get { return depVelEnabled; }
            set
            {
                this.depVelEnabled = value;
                OnPropertyChanged("DepVelEnabled");
            }
        }

        private bool cutoffEnabled = true;
        /// <summary>
        /// Gets/Sets whether the cutoff sink button is enabled to be pressed.
        /// </summary>
        public bool CutoffEnabled
        {
            get { return cutoffEnabled; }
            set
            {
                this.cutoffEnabled = value;
                OnPropertyChanged("CutoffEnabled");
            }
        }

        private bool depRateEnabled = true;
        /// <summary>
        /// Gets/Sets whether the deposition rate sink button is enabled to be pressed.
        /// </summary>
        public bool DepRateEnabled
        {
            get { return depRateEnabled; }
            set
            {
                depRateEnabled = value;
                OnPropertyChanged("DepRateEnabled");
            }
        }

        private bool decayEnabled = true;
        /// <summary>
        /// Gets/Sets whether the decay rate sink button is enabled to be pressed.
        /// </summary>
        public bool DecayEnabled
        {
            get { return decayEnabled; }
            set
            {
                decayEnabled = value;
                OnPropertyChanged("DecayEnabled");
            }
        }

        private bool depResuspEnabled = true;
        /// <summary>
        /// Gets/Sets whether the dep/resusp source button is enabled to be pressed.
        /// </summary>
        public bool DepResuspEnabled
        {
            get { return depResuspEnabled; }
            set
            {
                depResuspEnabled = value;
                OnPropertyChanged("DepResuspEnabled");
            }
        }

        private bool bLDEnabled = true;
        /// <summary>
        /// Gets/Sets whether the brownian diffusion sink button is enabled to be pressed.
        /// </summary>
        public bool BLDEnabled
        {
            get { return bLDEnabled; }
            set
            {
                bLDEnabled = value;
                OnPropertyChanged("BLDEnabled");
            }
        }

        private bool superEnabled = true;
        /// <summary>
        /// Gets/Sets whether the super source button is enabled to be pressed.
        /// </summary>
        public bool SuperEnabled
        {
            get { return superEnabled; }
            set
            {
                this.superEnabled = value;
                OnPropertyChanged("SuperEnabled");
            }
        }

        private bool powerLawEnabled = true;
        /// <summary>
        /// Gets/Sets whether the power law clean sink button is enabled to be pressed.
        /// </summary>
        public bool PowerLawEnabled
        {
            get { return powerLawEnabled; }
            set
            {
                this.powerLawEnabled = value;
                OnPropertyChanged("PowerLawEnabled");
            }
        }

        private bool peakEnabled = true;
        /// <summary>
        /// Gets/Sets whether the diurnal peak source button is enabled to be pressed.
        /// </summary>
        public bool PeakEnabled
        {
            get { return peakEnabled; }
            set
            {
                peakEnabled = value;
                OnPropertyChanged("PeakEnabled");
            }
        }
        #endregion

    }
}
