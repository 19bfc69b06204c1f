using System;


namespace GoogleMobileAds.Api {
    /// <summary>
    /// Carries the failure reason that the ad managers log; Message stays null unless the raiser
    /// sets it.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs {
        /// <summary>
        /// Initializes an instance of the <see cref="AdFailedToLoadEventArgs"/> class.
        /// </summary>
        public AdFailedToLoadEventArgs() {
            
        }

        /// <summary>
        /// Gets or sets the error message.
        /// </summary>
        /// <value>The error message.</value>
        public String Message { get; set; }

    }
}
