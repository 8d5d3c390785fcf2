/*
 * Vibrates an Android device once and reports whether it tried.
 */
using Android.Content;
using Android.OS;

namespace Powerlifter
{
    public static class HwHelper
    {
        public static bool Vibrate(this ContextWrapper ctx, long miliseconds)
        {
            var v = (Vibrator) ctx.GetSystemService(Context.VibratorService);
            // && binds tighter than ||. False when there is no vibrator service, or on Honeycomb
            // and later when the device has no vibrator.
            if (v == null || Build.VERSION.SdkInt >= BuildVersionCodes.Honeycomb && !v.HasVibrator)
                return false;
            // From Android O, uses a one-shot VibrationEffect; -1 requests the default amplitude.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
                v.Vibrate(VibrationEffect.CreateOneShot(miliseconds, -1));
            else
                v.Vibrate(miliseconds);
            return true;
        }
    }
}
