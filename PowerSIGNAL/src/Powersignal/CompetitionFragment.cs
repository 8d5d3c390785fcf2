/*
 * Shows the Competition layout as a fragment and passes its finished view to whoever subscribes to
 * ViewCreated, so that code outside the fragment can fill or wire up the controls.
 */
using Android.App;
using Android.OS;
using Android.Views;

using Powerlifter;

namespace PowerSIGNAL
{
    public class CompetitionFragment : Fragment
    {
        public event GenericEventHandler<View> ViewCreated;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The false argument means the inflated view is not attached to the container here,
            // because the fragment manager attaches the returned view itself.
            return inflater.Inflate(Resource.Layout.Competition, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // With no subscriber the view is shown but nothing binds it.
            if (this.ViewCreated != null)
                this.ViewCreated.Invoke(view);
        }
    }
}
