/*
 * Holds two switches, general tracking and tracking of updates made at the update grid. Both are
 * static fields that start true and are shared by every caller.
 */
namespace Valnoria.BusinessObjects
{
    public class TrackingController
    {
        private static bool _enableTracking = true;
        private static bool _trackingUIUpdates = true;//To Track Updates made at Update grid

        public TrackingController()
        {
        }

        public static void SetTracking(bool track)
        {
            _enableTracking = track;

        }

        #region Properties
        public static bool Tracking
        {
            get
            { return _enableTracking; }
        }

        public static bool TrackUIUpdate
        {
            get
            { return _trackingUIUpdates; }
            // TrackUIUpdate's setter and SetTrackUIUpdate write the same field; Tracking can only
            // be changed through SetTracking.
            set
            { _trackingUIUpdates = value; }
        }

        public static void SetTrackUIUpdate(bool markForUpdate)
        {
            _trackingUIUpdates = markForUpdate;
        }
        #endregion
    }

}
