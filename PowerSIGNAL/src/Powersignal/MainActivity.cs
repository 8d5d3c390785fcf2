/*
 * Turns the phone into a referee signalling device. It connects over TCP through TcpRefereeClient,
 * sends decisions as "SIGNAL ..." text built from button tags, and drives a TimeController whose
 * propagator is that same client. A UDP scan of the local IPv4 subnets fills a name-to-address map
 * and may connect automatically, and a background thread retries lost connections. Client,
 * settings, competition and timer events can arrive off the UI thread, so they are passed through
 * RunOnUiThread to the update helpers. While m_InitCounter is positive, connect clicks, reconnects
 * and change handlers do nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using Java.Net;
using Java.Util;

using Powerlifter;
using Powerlifter.Licensing;
using Powerlifter.Referees;
using Powerlifter.Referees.Network;
using Powerlifter.Results.Propagators;
using Powerlifter.Rules;

namespace PowerSIGNAL
{
    /// <summary>
    /// SingleTop sends a relaunch to OnNewIntent instead of creating a second instance. The
    /// declared orientation and screen-size changes go to OnConfigurationChanged without recreating
    /// the activity, so the connection and timer held in fields survive rotation.
    /// </summary>
    [Activity(Label = "@string/app_name", Icon = "@drawable/app", LaunchMode = LaunchMode.SingleTop, MainLauncher = true, Exported = true, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class MainActivity : BaseActivity
    {

        /// <summary>
        /// Guards m_IPLookup. Ping handlers write it from worker threads, and btnConnect_Click
        /// reads it on the UI thread.
        /// </summary>
        private object m_IPLock = new object();
        #region Private fields

        /// <summary>
        /// Assigned in the constructor, so Current returns the most recently constructed instance.
        /// </summary>
        private static MainActivity m_Current;
        /// <summary>
        /// Payload of every UDP probe sent by Ping; a host that answers replies with its machine
        /// name first.
        /// </summary>
        private static readonly byte[] UDP_Ping = ASCIIEncoding.UTF8.GetBytes("PING");
        /// <summary>
        /// Owned by this activity for its whole life. Its Connected and Disconnected events start
        /// or stop the reconnect worker, and it also carries the timer's messages.
        /// </summary>
        private TcpRefereeClient m_Referee;
        /// <summary>
        /// Local timer state; every start, stop, lap and reset is relayed through m_Referee because
        /// it is the timer's propagator.
        /// </summary>
        private TimeController m_Timer;
        /// <summary>
        /// Reconnect attempt counter shown in the status text; it restarts at zero each time a new
        /// reconnect worker is started.
        /// </summary>
        private int m_Attempts;
        /// <summary>
        /// Activity-level gate for automatic reconnection. It becomes true only after a manual
        /// connect succeeds, is lowered while a manual connect runs, and is cleared in OnDestroy.
        /// </summary>
        private bool m_ReconnectAllowed;
        /// <summary>
        /// Background thread that calls DoReconnect about every five seconds while the connection
        /// is down.
        /// </summary>
        private Thread m_ReconnectWorker;
        /// <summary>
        /// Machine names from scan replies mapped to their sender addresses, compared
        /// case-insensitively, so typing a scanned name in edtHost connects to its address.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, IPAddress> m_IPLookup;
        /// <summary>
        /// Busy counter shared by init, connect and reconnect code. Entry points raise it for their
        /// duration and handlers bail out while it is above zero, which stops a second connect or a
        /// re-entrant UI update.
        /// </summary>
        private int m_InitCounter;

        /// <summary>
        /// Last text and color written to lblPeriod, so UpdateElapsedTime touches the label only
        /// when the value changes.
        /// </summary>
        private string m_LastPeriodText;
        private Color? m_LastPeriodColor;
        /// <summary>
        /// Point values offered in each pole dance row. Their order is the button order after the
        /// row label, so row child j shows m_PoleDancePointsAllowed[j - 1].
        /// </summary>
        private static readonly int[] m_PoleDancePointsAllowed = { -3, 0, 1, 2, 3, 4, 5, 6 };
        /// <summary>
        /// Sum of the selected row values; null until a point button is pressed and again after a
        /// reset.
        /// </summary>
        private decimal? m_PoleDancePoints;
        /// <summary>
        /// Selected value per pole dance row, keyed "1" to "5"; a count of 5 means every row has a
        /// value and enables Send.
        /// </summary>
        private Dictionary<string, decimal> m_PoleDanceDetails = new Dictionary<string, decimal>(StringComparer.OrdinalIgnoreCase);

        #endregion

        #region Controls

        /// <summary>
        /// Controls are looked up in OnCreate and in the competition fragment's ViewCreated
        /// callback. Events can fire before either has run, so the UI helpers check most of them
        /// for null before use.
        /// </summary>
        private TextView lblHost;
        private EditText edtHost;
        private Button btnScan;
        private Button btnConnect;
        private Button btnWhite;
        private Button btnWhite4;
        private Button btnWhite3;
        private Button btnWhite2;
        private Button btnWhite1;
        private Button btnRed;
        private Button btnYellow;
        private Button btnBlue;
        private Button btnTimerStart;
        private Button btnTimerStop;
        private Button btnTimerUni1;
        private Button btnTimerUni2;
        /// <summary>
        /// The competition labels are set in the fragment callback: lblCompetitionName, lblUnit and
        /// lblFunction are assigned null there, so the branches that use them are skipped.
        /// </summary>
        private TextView lblCompetitionName;
        private TextView lblCompetitor;
        private TextView lblWeight;
        private TextView lblUnit;
        private TextView lblPeriod;
        private TextView lblFunction;
        private TextView lblFunctionShort;
        private TextView lblStatus;
        private View pnlConnection;
        private View pnlCompetition;
        private View pnlStatus;
        /// <summary>
        /// pnlButtons holds the decision buttons for non-pole-dance competitions; pnlPoleDance
        /// replaces it when the competition type is PoleDance.
        /// </summary>
        private View pnlButtons;
        /// <summary>
        /// Rows of technique-point buttons, shown only when points for technique apply and the
        /// device is not the timekeeper.
        /// </summary>
        private View pnlButtonsPoints1;
        private View pnlButtonsPoints2;
        private View pnlButtonsColors;
        private View pnlPoleDance;
        /// <summary>
        /// The five pole dance rows start empty in the layout; UpdateButtons fills each with a
        /// number label and one button per allowed point value.
        /// </summary>
        private View pnlPoleDance_1;
        private View pnlPoleDance_2;
        private View pnlPoleDance_3;
        private View pnlPoleDance_4;
        private View pnlPoleDance_5;
        private Button btnPoleDance_Reset;
        private Button btnPoleDance_Send;
        private Button btnPoleDance_Start;

        #endregion

        #region Current

        /// <summary>
        /// Get the current instance of this object, otherwise null if this is not
        /// the current activity.
        /// </summary>
        internal static MainActivity Current
        {
            get
            {
                // No lifecycle method here clears the field.
                return m_Current;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Every event is wired before OnCreate has found any control. This is why handlers test
        /// controls for null and marshal their UI work with RunOnUiThread.
        /// </summary>
        public MainActivity() :
            base()
        {
            m_Current = this;
            m_Referee = new TcpRefereeClient();
            m_Referee.Connected += Referee_ConnectionChanged;
            m_Referee.Disconnected += Referee_ConnectionChanged;
            m_Referee.RequestingDeviceStatus += Referee_RequestingDeviceStatus;
            m_Referee.ResetRequested += Referee_ResetRequested;
            m_Referee.Assigned += Referee_Assigned;
            m_Referee.Settings.PropertyChanged += Settings_Changed;
            m_Referee.Competition.PropertyChanged += Competition_Changed;
            m_Timer = new TimeController();
            // Setting the propagator routes timer actions over the referee connection instead of
            // keeping them local.
            m_Timer.Propagator = m_Referee;
            m_Timer.TimerStarted += Timer_StartedOrReset;
            m_Timer.TimerReseted += Timer_StartedOrReset;
            m_Timer.TimerStopped += Timer_Stopped;
            m_Timer.TimerTick += Timer_Tick;
            // NewMessage is subscribed on the propagator, which is m_Referee. Timer_NewMessage
            // reacts to Initialize messages, such as those following InitializeData.
            m_Timer.Propagator.NewMessage += Timer_NewMessage;
            // Case-insensitive keys let a typed host name match a scanned machine name regardless
            // of letter case.
            m_IPLookup = new Dictionary<string, IPAddress>(StringComparer.OrdinalIgnoreCase);
        }

        #endregion

        #region Events

        #region OnCreate

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Runs before SetContentView because it needs only preferences and the referee client.
            SetupDeviceName();

            SetContentView(Resource.Layout.Main);
            // Raised around the control lookup so Settings_Changed and Competition_Changed ignore
            // changes until every field is set.
            m_InitCounter++;
            try
            {
                // Setup Connection Panel Controls
                lblHost = FindViewById<TextView>(Resource.Id.lblHost);
                edtHost = FindViewById<EditText>(Resource.Id.edtHost);
                // Losing focus hides the soft keyboard (see edtHost_FocusChange).
                edtHost.FocusChange += edtHost_FocusChange;
                btnScan = FindViewById<Button>(Resource.Id.btnScan);
                btnScan.Click += btnScan_Click;
                btnConnect = FindViewById<Button>(Resource.Id.btnConnect);
                btnConnect.Click += btnConnect_Click;

                // Setup 'Weiss' Button
                btnWhite = FindViewById<Button>(Resource.Id.btnWhite);
                btnWhite.Click += Button_Click;
                // Each decision button's Tag is appended verbatim after "SIGNAL " by Button_Click,
                // so this button sends "SIGNAL W" and the "+4" button sends "SIGNAL W,4".
                btnWhite.Tag = "W";

                // Setup '+4' Button
                btnWhite4 = FindViewById<Button>(Resource.Id.btnWhite4);
                btnWhite4.Click += Button_Click;
                btnWhite4.Tag = "W,4";

                // Setup '+3' Button
                btnWhite3 = FindViewById<Button>(Resource.Id.btnWhite3);
                btnWhite3.Click += Button_Click;
                btnWhite3.Tag = "W,3";

                // Setup '+2' Button
                btnWhite2 = FindViewById<Button>(Resource.Id.btnWhite2);
                btnWhite2.Click += Button_Click;
                btnWhite2.Tag = "W,2";

                // Setup '+1' Button
                btnWhite1 = FindViewById<Button>(Resource.Id.btnWhite1);
                btnWhite1.Click += Button_Click;
                btnWhite1.Tag = "W,1";

                // Setup 'Rot' Button
                btnRed = FindViewById<Button>(Resource.Id.btnRed);
                btnRed.Click += Button_Click;
                // Red, yellow and blue share Button_Click and differ only by their one-letter tag.
                // UpdateButtons later changes which of them are visible.
                btnRed.Tag = "R";

                // Setup 'Gelb' Button
                btnYellow = FindViewById<Button>(Resource.Id.btnYellow);
                btnYellow.Click += Button_Click;
                btnYellow.Tag = "Y";

                // Setup 'Blau' Button
                btnBlue = FindViewById<Button>(Resource.Id.btnBlue);
                btnBlue.Click += Button_Click;
                btnBlue.Tag = "B";

                // Setup Buttons for Timer
                btnTimerStart = FindViewById<Button>(Resource.Id.btnTimerStart);
                btnTimerStart.Click += Timer_Click;
                // Timer tags use the form "TIMER,<command>" that Timer_Click parses. UpdateButtons
                // rewrites this tag to "TIMER,LAP" while a stopwatch runs.
                btnTimerStart.Tag = "TIMER,START";
                btnTimerStop = FindViewById<Button>(Resource.Id.btnTimerStop);
                btnTimerStop.Click += Timer_Click;
                btnTimerStop.Tag = "TIMER,STOP";
                btnTimerUni1 = FindViewById<Button>(Resource.Id.btnTimerUni1);
                btnTimerUni1.Click += Timer_Click;
                // The two universal timer buttons get no tag here; UpdateButtons assigns their
                // tag, text and color before it makes either one visible.
                btnTimerUni2 = FindViewById<Button>(Resource.Id.btnTimerUni2);
                btnTimerUni2.Click += Timer_Click;

                // Access important panels and controls
                pnlConnection = FindViewById<View>(Resource.Id.pnlConnection);
                // The competition panel is only a container; its labels come from a fragment
                // loaded just after this, and are bound when that fragment's view is created.
                pnlCompetition = FindViewById<View>(Resource.Id.pnlCompetition);

                // Load competition information bar in a fragment
                InitializeCompetitionFragment();

                // Get information about the current referee
                pnlStatus = FindViewById<View>(Resource.Id.pnlStatus);
                // lblStatus and pnlStatus are the shared place where connection state, reconnect
                // attempts and send errors are shown.
                lblStatus = FindViewById<TextView>(Resource.Id.lblStatus);

                // Get main buttons and panels
                pnlButtons = FindViewById<View>(Resource.Id.pnlButtons);
                pnlButtonsPoints1 = FindViewById<View>(Resource.Id.pnlButtonsPoints1);
                pnlButtonsPoints2 = FindViewById<View>(Resource.Id.pnlButtonsPoints2);
                pnlButtonsColors = FindViewById<View>(Resource.Id.pnlButtonsColors);

                // Get Pole Dance panel and set up any dynamic controls within
                pnlPoleDance = FindViewById<View>(Resource.Id.pnlPoleDance);
                // Row containers for pole dance points. UpdateButtons populates them with buttons
                // only once the competition type is PoleDance.
                pnlPoleDance_1 = FindViewById<View>(Resource.Id.pnlPoleDance_1);
                pnlPoleDance_2 = FindViewById<View>(Resource.Id.pnlPoleDance_2);
                pnlPoleDance_3 = FindViewById<View>(Resource.Id.pnlPoleDance_3);
                pnlPoleDance_4 = FindViewById<View>(Resource.Id.pnlPoleDance_4);
                pnlPoleDance_5 = FindViewById<View>(Resource.Id.pnlPoleDance_5);
                btnPoleDance_Reset = FindViewById<Button>(Resource.Id.btnPoleDance_Reset);
                // Reset, Send, Start and the generated point buttons all use PoleDance_Click,
                // which tells them apart by sender identity.
                btnPoleDance_Reset.Click += PoleDance_Click;
                btnPoleDance_Send = FindViewById<Button>(Resource.Id.btnPoleDance_Send);
                btnPoleDance_Send.Click += PoleDance_Click;
                btnPoleDance_Start = FindViewById<Button>(Resource.Id.btnPoleDance_Start);
                btnPoleDance_Start.Click += PoleDance_Click;
            }
            finally
            {
                // Released in finally so a failed lookup cannot leave the guard raised, and the
                // UpdateControls call below still syncs whatever controls were found.
                m_InitCounter--;
                UpdateControls();
            }

            #region Check for license
            // Started without awaiting; btnConnect_Click later reads m_Licenses.Current and falls
            // back to a fixed key when no license is loaded yet.
            m_Licenses.UpdateLicensesAsync();
            #endregion
        }

        /// <summary>
        /// Wire up events and load any images/controls in the COMPETITION panel.
        /// </summary>
        private void InitializeCompetitionFragment()
        {
            // Each call creates a new fragment and replaces the panel's content. The label fields
            // are rebound in ViewCreated, so they always point at the newest fragment's views.
            CompetitionFragment fragCompetition = new CompetitionFragment();
            fragCompetition.ViewCreated += View =>
            {
                // Guards Competition_Changed while the label fields are being swapped to the new
                // view.
                m_InitCounter++;
                try
                {
                    lblCompetitionName = null;
                    lblCompetitor = View.FindViewById<TextView>(Resource.Id.lblCompetitor);
                    lblWeight = View.FindViewById<TextView>(Resource.Id.lblWeight);
                    lblUnit = null;
                    lblPeriod = View.FindViewById<TextView>(Resource.Id.lblPeriod);
                    lblFunction = null;
                    lblFunctionShort = View.FindViewById<TextView>(Resource.Id.lblFunctionShort);
                }
                finally
                {
                    m_InitCounter--;
                    // After the guard is released the new labels are filled from current data.
                    // noButtons skips UpdateButtons here because UpdateControls runs right after,
                    // and force rewrites lblPeriod even if the cached text matches, since the
                    // label is new.
                    SetupCompetitionInfo(null, true);
                    UpdateElapsedTime(m_Timer.TimerData, true);
                    UpdateControls();
                }
            };

            FragmentTransaction ft = FragmentManager.BeginTransaction();
            // The transaction is committed asynchronously, so the ViewCreated callback above runs
            // later, not before this method returns.
            ft.Replace(Resource.Id.pnlCompetition, fragCompetition);
            ft.Commit();
        }

        /// <summary>
        /// Call the version in the base class, which replaces the footer in a
        /// fragment, and then also reload the competition panel.
        /// </summary>
        protected override void ReplaceFragments()
        {
            // The base version swaps the footer first; the competition panel is then rebuilt so
            // its labels bind to a fresh fragment.
            base.ReplaceFragments();
            InitializeCompetitionFragment();
        }

        #endregion

        #region OnBackPressed

        public override void OnBackPressed()
        {
            // With no active connection the back key behaves normally; otherwise the user must
            // confirm leaving.
            if (!m_Referee.IsActive)
            {
                base.OnBackPressed();
                return;
            }

            // The positive button is "no" and does nothing; only the negative "quit" button calls
            // the base handler and leaves.
            AlertDialog alertDiag = new AlertDialog.Builder(this)
                .SetTitle(Resource.String.quit)
                .SetMessage(Resource.String.quit_question)
                .SetIcon(Android.Resource.Drawable.IcDialogAlert)
                .SetPositiveButton(Resource.String.no, (object c, DialogClickEventArgs ev) => { })
                .SetNegativeButton(Resource.String.quit, (object c, DialogClickEventArgs ev) => { base.OnBackPressed(); })
                .Create();
            alertDiag.Show();
        }

        #endregion

        #region edtHost_FocusChange

        private void edtHost_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            // Acts only on focus loss and hides the soft keyboard bound to the host field's
            // window.
            if (e.HasFocus)
                return;
            InputMethodManager m = (InputMethodManager)GetSystemService(Context.InputMethodService);
            m.HideSoftInputFromWindow(edtHost.WindowToken, 0);
        }

        #endregion

        #region Overrides for device control

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            // Re-read after configuration changes, new intents and resume so a changed "hostname"
            // preference reaches the referee client.
            SetupDeviceName();
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            SetupDeviceName();
        }

        protected override void OnResume()
        {
            // After the device name is refreshed, a scan starts only when no server has been found
            // yet and the host field is empty, so a typed host is never overwritten by an
            // automatic scan.
            base.OnResume();

            SetupDeviceName();

            // Search for servers
            if ((m_IPLookup.Count == 0) && edtHost.Text.IsEmpty())
                Scan();
        }

        protected override void OnDestroy()
        {
            // Cleared first so that the Disconnected event raised by Disconnect below does not
            // start a new reconnect worker in Referee_ConnectionChanged.
            m_ReconnectAllowed = false; // prevent the watcher from doing anything
            if (m_ReconnectWorker.IsThreadActive())
                m_ReconnectWorker.Abort();

            // Errors while disconnecting are swallowed because the activity is being destroyed
            // anyway.
            try
            {
                if (m_Referee.IsActive)
                    m_Referee.Disconnect();
            }
            catch
            {
            }

            // Cancelling the scan token makes pending ping handlers return at their next
            // cancellation check instead of filling edtHost or auto-connecting.
            TryCancelScan();

            base.OnDestroy();
        }

        #endregion

        #endregion

        #region UI Helpers

        /// <summary>
        /// Override parent version of this function to also update controls
        /// related to the BUTTONS, CONNECTION and STATUS panels.
        /// </summary>
        protected override void UpdateControls()
        {
            // The base pass runs first, then the connection, competition and button panels are
            // synchronized with the client state.
            base.UpdateControls();

            CompetitionType type = m_Referee.Competition.Type ?? CompetitionType.Powerlifting;

            // The host label is shown only while the base class flag m_IsLanded is set.
            if (lblHost != null)
                lblHost.Visibility = m_IsLanded ? ViewStates.Visible : ViewStates.Gone;

            // Show/hide competition panel
            if (pnlCompetition != null)
                pnlCompetition.Visibility = (m_Referee.IsActive || m_Referee.IsReconnectAllowed) ? ViewStates.Visible : ViewStates.Gone;

            // Show/hide connection panel
            if (pnlConnection != null)
                pnlConnection.Visibility = m_Referee.IsActive ? ViewStates.Gone : ViewStates.Visible;

            // Enable/disable buttons
            if (pnlButtons != null)
                pnlButtons.Enabled = (m_Referee.IsActive || (m_Referee.IsReconnectAllowed && m_ReconnectAllowed)) && (m_Referee.Function != null);

            // The pole dance panel uses the same enable rule as pnlButtons: connected, or
            // reconnectable by both the client and this activity, and a function assigned. A
            // dropped connection after a successful connect keeps buttons enabled, so a press
            // first calls DoReconnectAsync.
            if (pnlPoleDance != null)
                pnlPoleDance.Enabled = (m_Referee.IsActive || (m_Referee.IsReconnectAllowed && m_ReconnectAllowed)) && (m_Referee.Function != null);

            // Update main buttons (colors and points)
            UpdateButtons(true, true, true);

            // Update lblFunction and pnlStatus
            UpdateFunctionAndOrStatus();
        }

        private void UpdateFunctionAndOrStatus(bool functionOnly = false)
        {
            // When any function label exists, the function is shown there, and the status panel
            // stays free for connection messages.
            bool bFunc = ((lblFunction != null) || (lblFunctionShort != null));

            // Setup function info
            if (bFunc)
            {
                if (lblFunction != null)
                {
                    // Function text depends on the competition type, with Powerlifting used while
                    // the type is unknown.
                    if (m_Referee.Function != null)
                        lblFunction.Text = FormatHelper.FormatFunction(m_Referee.Function.Value, m_Referee.Competition.Type ?? CompetitionType.Powerlifting, m_Referee.Number);
                    else
                        lblFunction.Text = GetString(Resource.String.waiting_for_assignment);
                }
                if (lblFunctionShort != null)
                {
                    if (m_Referee.Function != null)
                    {
                        string s = FormatHelper.FormatFunction(m_Referee.Function.Value, m_Referee.Competition.Type ?? CompetitionType.Powerlifting, m_Referee.Number);
                        // Short form is the first character of the formatted function followed by
                        // ExtractDigits of the same string; "?" is shown until a function is
                        // assigned.
                        lblFunctionShort.Text = s[0].ToString() + s.ExtractDigits();
                    }
                    else
                        lblFunctionShort.Text = "?";
                }
            }

            if (lblStatus != null)
            {
                // functionOnly calls, from Referee_Assigned and SetupCompetitionInfo, never write
                // the disconnected text and never hide the panel; they only refresh
                // function-related text.
                if (!m_Referee.IsActive)
                {
                    if (!functionOnly)
                    {
                        lblStatus.Text = GetString(Resource.String.disconnected);
                        pnlStatus.Visibility = ViewStates.Visible;
                    }
                }
                else if ((m_Referee.Function != null) && (!bFunc))
                {
                    // Without function labels the status panel shows the function, formatted
                    // without the referee number.
                    lblStatus.Text = FormatHelper.FormatFunction(m_Referee.Function.Value, m_Referee.Competition.Type ?? CompetitionType.Powerlifting);
                    pnlStatus.Visibility = ViewStates.Visible;
                }
                else if (!bFunc)
                {
                    lblStatus.Text = GetString(Resource.String.waiting_for_assignment);
                    pnlStatus.Visibility = ViewStates.Visible;
                }
                else
                {
                    // Connected and shown in the function labels: the status panel is hidden,
                    // except on function-only refreshes.
                    if (!functionOnly)
                        pnlStatus.Visibility = ViewStates.Gone;
                }
            }
        }

        /// <summary>
        /// Update the buttons based on their capabilities vs. what the system expects
        /// according to competition settings.
        /// </summary>
        /// <param name="updateColors"></param>
        /// <param name="updatePoints"></param>
        /// <param name="updateType"></param>
        private void UpdateButtons(bool updateColors, bool updatePoints, bool updateType = false)
        {
            // Missing competition type counts as Powerlifting, matching the other helpers.
            CompetitionType type = m_Referee.Competition.Type ?? CompetitionType.Powerlifting;

            // Only calls that pass updateType swap between the decision and pole dance panels and
            // build the pole dance rows. Other callers leave panel visibility alone.
            if (updateType)
            {
                if (pnlButtons != null)
                    pnlButtons.Visibility = (type != CompetitionType.PoleDance ? ViewStates.Visible : ViewStates.Gone);

                if (pnlPoleDance != null)
                    pnlPoleDance.Visibility = (type == CompetitionType.PoleDance ? ViewStates.Visible : ViewStates.Gone);
            }

            #region Reset

            // The pole dance branch returns early, so the color, point and timer buttons are left
            // untouched for this competition type.
            if (type == CompetitionType.PoleDance)
            {
                #region Setup real-estate

                // Rows are populated once; a row that already has children is skipped, so repeated
                // calls never duplicate buttons.
                if (updateType)
                {
                    DisplayMetrics metrics = this.Resources.DisplayMetrics;
                    int padding1 = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 2, metrics);
                    // Margins of 2 dp and 4 dp are converted to pixels for the current screen
                    // density.
                    int padding2 = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 4, metrics);

                    // Each row is a ViewGroup holding a gray number label, then eight point
                    // buttons in the order of m_PoleDancePointsAllowed.
                    View[] rows = { pnlPoleDance_1, pnlPoleDance_2, pnlPoleDance_3, pnlPoleDance_4, pnlPoleDance_5 };
                    for (int i = 0; i < rows.Length; i++)
                    {
                        ViewGroup row = rows[i] as ViewGroup;
                        if (row == null)
                            continue;

                        if (row.ChildCount > 0)
                            continue;

                        // Empty row, so populate it

                        Android.Widget.TextView txt = new Android.Widget.TextView(this);
                        row.AddView(txt);
                        txt.SetBackgroundColor(Color.Gray);
                        txt.SetTextColor(Color.Black);
                        txt.SetTextSize(ComplexUnitType.Sp, 16);
                        txt.SetPadding(0, 0, 0, 0);
                        txt.SetMaxLines(1);
                        txt.Text = (i + 1).ToString();
                        txt.Gravity = GravityFlags.Center;

                        // Width 0 with weight 1 for the label and every button gives nine equal
                        // cells per row; the label keeps a 4 dp gap on its right.
                        txt.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 1) { RightMargin = padding2 };

                        foreach (int pts in m_PoleDancePointsAllowed)
                        {
                            Android.Widget.Button btn = new Android.Widget.Button(this);
                            row.AddView(btn);
                            btn.SetBackgroundColor(Color.WhiteSmoke);
                            btn.SetTextColor(Color.Black);
                            btn.SetTextSize(ComplexUnitType.Sp, 18);
                            btn.SetPadding(0, 0, 0, 0);
                            btn.SetMaxLines(1);
                            btn.Text = pts.ToString();
                            btn.Gravity = GravityFlags.Center;

                            // The first button (-3) gets no left margin and the last (6) gets no
                            // right margin; the buttons between have 2 dp on both sides.
                            btn.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 1)
                            {
                                LeftMargin = (pts < 0 ? 0 : padding1),
                                RightMargin = (pts > 5 ? 0 : padding1)
                            };
                            // Tag "row|points", for example "3|-3" for value -3 in row 3, is split
                            // on '|' by PoleDance_Click.
                            btn.Tag = ((i + 1).ToString() + "|" + pts.ToString());
                            btn.Click += PoleDance_Click;
                        }
                    }
                }

                #endregion

                // If the referee is visible, we are not in the middle of a new run and
                // the referee is timekeeper, then display the Start button exclusively.
                // Otherwise, just the Send button will be displayed.
                bool bStart = (m_Referee.Function == PersonFunction.Referee) && (m_PoleDanceDetails.Count == 0) && (!m_Timer.TimerData.IsRunning) && (m_Timer.TimerData.Elapsed == TimeSpan.Zero) && (m_Referee.Settings.RefereeAsTimekeeper ?? true);

                // Start appears only for a Referee with no row selected and the timer stopped at
                // zero, when RefereeAsTimekeeper is true or unset. Once any point is picked the
                // count becomes 1, so Send takes Start's place.
                btnPoleDance_Start.Visibility = bStart ? ViewStates.Visible : ViewStates.Gone;
                btnPoleDance_Send.Visibility = (!bStart) ? ViewStates.Visible : ViewStates.Gone;

                return;
            }

            #endregion

            // Repetition mode uses white as "+1" and blue as "Done", and turns off color cards and
            // technique points.
            bool bRepetitions = (m_Referee.Competition.Repetitions == true);
            // Color cards: the ColorCards setting wins when set, otherwise they default on only
            // for Powerlifting under IPF rules, and never in repetition mode.
            bool bCardRed =
                (m_Referee.Competition.Repetitions != true) &&
                (m_Referee.Settings.ColorCards ?? ((m_Referee.Competition.Type == CompetitionType.Powerlifting) && (m_Referee.Competition.Rules == RulesType.IPF))) == true;
            // Technique points follow the setting, then the competition value, then default off;
            // repetition mode turns them off.
            bool bPointsTech =
                (m_Referee.Competition.Repetitions != true) &&
                (m_Referee.Settings.PointsForTechnique ?? m_Referee.Competition.PointsForTechnique ?? false);
            bool bTimer = (m_Referee.Function == PersonFunction.Timekeeper);
            // A Referee acts as timekeeper when RefereeAsTimekeeper says so, or by default for
            // Powerlifting when that setting is unset.
            bool bTimeKeeper = (m_Referee.Function == PersonFunction.Referee) && (m_Referee.Settings.RefereeAsTimekeeper ?? (m_Referee.Competition.Type == CompetitionType.Powerlifting));

            // At most one universal timer button is shown. Uni2 is for a referee-timekeeper using
            // color cards without technique points, and Uni1 covers every other timekeeping role.
            // For example, a Powerlifting IPF referee with no settings gets Uni2.
            bool bTimerUni2 = !bTimer && bTimeKeeper && !bPointsTech && bCardRed;
            bool bTimerUni1 = !bTimerUni2 && (bTimer || bTimeKeeper);

            if (btnTimerStart != null)
            {
                Powerlifter.Results.Propagators.TimerData td = m_Timer.TimerData;
                btnTimerStart.Visibility = bTimer ? ViewStates.Visible : ViewStates.Gone;
                // A running stopwatch turns Start into a lap button by changing its tag to
                // "TIMER,LAP"; otherwise it reverts to a start button.
                if ((td.Mode == TimerMode.Stopwatch) && td.IsRunning)
                {
                    btnTimerStart.SetTextColor(Color.WhiteSmoke);
                    btnTimerStart.SetBackgroundColor(Color.DarkBlue);
                    btnTimerStart.Text = "Mezičas";
                    btnTimerStart.Tag = "TIMER,LAP";
                }
                else
                {
                    btnTimerStart.SetTextColor(Color.Black);
                    btnTimerStart.SetBackgroundColor(Color.DarkGreen);
                    btnTimerStart.Text = "Start";
                    btnTimerStart.Tag = "TIMER,START";
                }
            }
            // Start and Stop are shown only for the dedicated timekeeper function.
            if (btnTimerStop != null)
                btnTimerStop.Visibility = bTimer ? ViewStates.Visible : ViewStates.Gone;
            if (btnTimerUni1 != null)
                btnTimerUni1.Visibility = (bTimerUni1) ? ViewStates.Visible : ViewStates.Gone;
            if (btnTimerUni2 != null)
                btnTimerUni2.Visibility = (bTimerUni2) ? ViewStates.Visible : ViewStates.Gone;

            if (updateColors)
            {
                // The timekeeper sees no red button; the color panel needs repetitions or color
                // cards, and yellow is hidden in repetition mode.
                if (btnRed != null)
                    btnRed.Visibility = bTimer ? ViewStates.Gone : ViewStates.Visible;
                if (pnlButtonsColors != null)
                    pnlButtonsColors.Visibility = ((!bTimer) && (bRepetitions || bCardRed)) ? ViewStates.Visible : ViewStates.Gone;
                if (btnYellow != null)
                    btnYellow.Visibility = !bRepetitions ? ViewStates.Visible : ViewStates.Gone;
                if (btnBlue != null)
                {
                    btnBlue.Text = bRepetitions ? Powerlifter.Properties.Messages.Done : string.Empty;
                    ViewGroup.MarginLayoutParams lp = btnBlue.LayoutParameters as ViewGroup.MarginLayoutParams;
                    // The blue margin is rewritten only when zero-versus-nonzero disagrees with
                    // the repetition flag, which avoids a relayout on every call.
                    if ((lp != null) && ((lp.LeftMargin == 0) != bRepetitions))
                    {
                        DisplayMetrics metrics = this.Resources.DisplayMetrics;
                        lp.LeftMargin = bRepetitions ? 0 : (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 2, metrics);
                        btnBlue.LayoutParameters = lp;
                    }
                }
            }
            if (updatePoints)
            {
                if (btnWhite != null)
                {
                    btnWhite.Visibility = bTimer ? ViewStates.Gone : ViewStates.Visible;
                    // In repetition mode white reads "+1" and sends "W". With technique points it
                    // reads "5" and sends "W,5"; otherwise it is blank and sends "W".
                    if (bRepetitions)
                    {
                        btnWhite.Text = "+1";
                        btnWhite.Tag = "W";
                    }
                    else
                    {
                        btnWhite.Text = bPointsTech ? "5" : string.Empty;
                        btnWhite.Tag = bPointsTech ? "W,5" : "W";
                    }
                }
                // Both technique-point rows share one rule: hidden for the timekeeper and shown
                // only when technique points apply.
                if (pnlButtonsPoints1 != null)
                    pnlButtonsPoints1.Visibility = (!bTimer) && (bPointsTech) ? ViewStates.Visible : ViewStates.Gone;
                if (pnlButtonsPoints2 != null)
                    pnlButtonsPoints2.Visibility = (!bTimer) && (bPointsTech) ? ViewStates.Visible : ViewStates.Gone;
            }

            if (bTimerUni1 || bTimerUni2)
            {
                Color c = Color.LightGray;
                string sText = "Reset";
                string sCommand = "TIMER,RESET";
                // The dedicated timekeeper already has Start and Stop, so the universal button
                // becomes Reset. A referee-timekeeper gets a start/stop toggle chosen by whether
                // the timer is running.
                if (!bTimer)
                {
                    Powerlifter.Results.Propagators.TimerData td = m_Timer.TimerData;
                    if (td.IsRunning)
                    {
                        c = Color.DarkRed;
                        sText = GetString(Resource.String.timer_stop);
                        sCommand = "TIMER,STOP";
                    }
                    else
                    {
                        c = Color.DarkGreen;
                        sText = GetString(Resource.String.timer_start);
                        sCommand = "TIMER,START";
                    }
                }

                // Tag, text and color go to whichever of the two buttons was chosen above, so
                // Timer_Click reads the command from its tag.
                Button btnTimerUni = (bTimerUni2) ? btnTimerUni2 : btnTimerUni1;
                if (btnTimerUni != null)
                {
                    btnTimerUni.SetBackgroundColor(c);
                    btnTimerUni.Text = sText;
                    btnTimerUni.Tag = sCommand;
                }

                if (bTimerUni1 && (btnTimerUni1 != null))
                {
                    ViewGroup.MarginLayoutParams lp = btnTimerUni1.LayoutParameters as ViewGroup.MarginLayoutParams;
                    // Uni1 has no bottom margin for the timekeeper and 4 dp otherwise; like the
                    // blue button, it is changed only when it is out of step.
                    if ((lp != null) && ((lp.BottomMargin == 0) != bTimer))
                    {
                        DisplayMetrics metrics = this.Resources.DisplayMetrics;
                        lp.BottomMargin = bTimer ? 0 : (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 4, metrics);
                        btnTimerUni1.LayoutParameters = lp;
                    }
                }
            }
        }

        /// <summary>
        /// Start searching for the desktop SIGNAL, and then attempt to autoconnect.
        /// </summary>
        private void btnScan_Click(object sender, EventArgs e)
        {
            // A manual scan cancels any running scan before starting over (see Scan).
            Scan();
        }

        /// <summary>
        /// Setup device name. Store it in referee.
        /// </summary>
        internal void SetupDeviceName()
        {
            // Returns early while preferences or the referee client are not yet set.
            if ((m_Preferences == null) || (m_Referee == null))
                return;

            // The "hostname" preference wins; an empty value falls back to the NetUtils machine
            // name.
            string s = m_Preferences.GetString("hostname", string.Empty);
            if (s.IsEmpty())
                s = NetUtils.GetMachineName();
            m_Referee.DeviceName = s;
        }

        /// <summary>
        /// Connect to the host entered (or found by the scan) in the connection panel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnConnect_Click(object sender, EventArgs e)
        {
            // Ignored while another init, connect or reconnect holds the guard; raising it here
            // also blocks DoReconnectAsync and the change handlers until this finishes.
            if (m_InitCounter > 0)
                return;
            m_InitCounter++;

            bool oldReconnectAllowed = m_ReconnectAllowed;
            // Automatic reconnection is off during a manual connect, so Disconnected events raised
            // while connecting do not start the worker. The old value is restored in finally.
            m_ReconnectAllowed = false;
            btnConnect.Enabled = false;
            try
            {
                // Falls back to the literal key "ANDROID" when no license is loaded.
                string licenseKey = m_Licenses?.Current?.Key ?? "ANDROID";
                string hostOrIp = edtHost.Text;
                // A name learned from a scan reply becomes its address string; any other text is
                // passed to Connect unchanged.
                lock (m_IPLock)
                {                    
                    // Resolve IP from the list of known hosts.
                    IPAddress stored;
                    if (m_IPLookup.TryGetValue(hostOrIp, out stored))
                        hostOrIp = stored.ToString();
                }

                // The blocking connect runs off the UI thread. The port is the same 9125 that Ping
                // probes over UDP.
                await Task.Run(() =>
                {
                    // Just going the TCP connection here, because any previously busy listeners
                    // in UDP are done.
                    m_Referee.Connect(hostOrIp, 9125, licenseKey);
                    if (m_Referee.IsActive)
                    {
                        // After a successful connect the scan is cancelled, then data is
                        // initialized and the clock synchronized, in that order.
                        TryCancelScan();
                        m_Referee.InitializeData();
                        m_Referee.SynchTime();
                    }
                });
            }
            catch (Powerlifter.Licensing.LicenseException)
            {
                // A license failure offers the buy screen instead of a plain error.
                AlertDialog alertDiag = new AlertDialog.Builder(this)
                    .SetTitle(Resource.String.license_required_title)
                    .SetMessage(Resource.String.license_required_info)
                    .SetIcon(Android.Resource.Drawable.IcDialogAlert)
                    .SetPositiveButton(Resource.String.btn_buy, (object c, DialogClickEventArgs ev) => { StartActivity(typeof(BuyActivity)); })
                    .SetNegativeButton(Resource.String.btn_cancel, (object c, DialogClickEventArgs ev) => { })
                    .Create();
                alertDiag.Show();
            }
            catch (Exception ex)
            {
                // Other failures drop any half-open connection before showing the exception
                // message.
                if (m_Referee.IsActive)
                    m_Referee.Disconnect();
                AlertDialog alertDiag = new AlertDialog.Builder(this)
                    .SetTitle(Resource.String.error_occured)
                    .SetMessage(ex.Message)
                    .SetIcon(Android.Resource.Drawable.IcDialogAlert)
                    .SetNeutralButton("OK", (object c, DialogClickEventArgs ev) => { })
                    .Create();
                alertDiag.Show();
            }
            finally
            {
                btnConnect.Enabled = true;
                // Reconnection is enabled by a successful connect; after a failure the previous
                // setting stays.
                m_ReconnectAllowed = m_Referee.IsActive || oldReconnectAllowed;
                m_InitCounter--;
                // After the guard is released, a connected client refreshes competition info and
                // the timer display, and the controls are updated in every case.
                RunOnUiThread(() =>
                {
                    if (m_Referee.IsActive)
                    {
                        SetupCompetitionInfo(null);
                        UpdateElapsedTime(m_Timer.TimerData);
                    }
                    UpdateControls();
                });
            }
        }

        /// <summary>
        /// Start the reconnect worker when the connection is lost, or stop it once connected.
        /// </summary>
        private void Referee_ConnectionChanged(object sender, EventArgs e)
        {
            // Loss of connection starts one reconnect worker with the attempt count reset, only if
            // reconnection is allowed and no worker is alive. A new connection aborts any running
            // worker.
            if (!m_Referee.IsActive)
            {
                if (m_ReconnectAllowed && (!m_ReconnectWorker.IsThreadActive()))
                {
                    m_Attempts = 0;
                    m_ReconnectWorker = new Thread(ReconnectWorker);
                    m_ReconnectWorker.Start();
                }
            }
            else
            {
                if (m_ReconnectWorker.IsThreadActive())
                {
                    m_ReconnectWorker.Abort();
                    m_ReconnectWorker = null;
                }
            }

            // Raised on the client's thread, so the UI refresh is queued to the UI thread.
            RunOnUiThread(() =>
            {
                if (m_Referee.IsActive)
                    SetupCompetitionInfo(null);
                UpdateControls();
            });
        }

        /// <summary>
        /// Update device status.
        /// </summary>
        private void Referee_RequestingDeviceStatus(object sender, DeviceStatusEventArgs e)
        {
            IntentFilter iFilter = new IntentFilter(Intent.ActionBatteryChanged);
            // Registering a null receiver for ActionBatteryChanged returns the last sticky battery
            // intent without subscribing.
            Intent bat = this.RegisterReceiver(null, iFilter);
            float level = bat.GetIntExtra(BatteryManager.ExtraLevel, -1);
            float scale = bat.GetIntExtra(BatteryManager.ExtraScale, -1);
            // Level is scaled to a percentage rounded to two decimals; for example, level 45 with
            // scale 100 gives 45.
            e.BatteryLevel = (float)Math.Round((double)(level * 100f / scale), 2);

            KeyguardManager km = (KeyguardManager)this.GetSystemService(Context.KeyguardService);
            // The device counts as locked when the keyguard restricts input, or otherwise when the
            // screen is not interactive. API 20 and later use IsInteractive, and older versions
            // use IsScreenOn.
            if (km.InKeyguardRestrictedInputMode())
                e.IsLocked = true;
            else
            {
                PowerManager km2 = (PowerManager)this.GetSystemService(Context.PowerService);
                if ((int)Build.VERSION.SdkInt >= 20)
                    e.IsLocked = !km2.IsInteractive;
                else
                    e.IsLocked = !km2.IsScreenOn;
            }
        }

        /// <summary>
        /// Update function assignment.
        /// </summary>
        private void Referee_Assigned(object sender, RefereeEventArgs e)
        {
            // A new assignment changes function labels and which timer and color buttons apply, so
            // both are refreshed on the UI thread.
            RunOnUiThread(() =>
            {
                UpdateFunctionAndOrStatus(true);
                UpdateButtons(true, true);
            });
        }

        /// <summary>
        /// Reset Pole Dance display.
        /// </summary>
        private void Referee_ResetRequested(object sender, EventArgs e)
        {
            // Only pole dance keeps local selections, so reset requests for other types are
            // ignored.
            if (m_Referee.Competition.Type != CompetitionType.PoleDance)
                return;

            // Selections and the sum are cleared before the UI call, then all rows are repainted
            // and Start or Send is chosen again.
            m_PoleDancePoints = null;
            m_PoleDanceDetails.Clear();
            RunOnUiThread(() =>
            {
                UpdatePoleDancePoints(null);
                UpdateButtons(false, false);
            });
        }

        /// <summary>
        /// Update controls
        /// </summary>
        private void Settings_Changed(object sender, PropertyChangedEventArgs e)
        {
            // Changes raised during initialization are skipped, because the final UpdateControls
            // covers them.
            if (m_InitCounter > 0)
                return;

            // A null property name refreshes colors and points. Each named setting refreshes only
            // its own button group, and RefereeAsTimekeeper refreshes just the timer buttons,
            // since both flags are false.
            if (e.PropertyName == null)
                RunOnUiThread(() => UpdateButtons(true, true));
            else if (String.Compare(e.PropertyName, "ColorCards", true) == 0)
                RunOnUiThread(() => UpdateButtons(true, false));
            else if (String.Compare(e.PropertyName, "PointsForTechnique", true) == 0)
                RunOnUiThread(() => UpdateButtons(false, true));
            else if (String.Compare(e.PropertyName, "RefereeAsTimekeeper", true) == 0)
                RunOnUiThread(() => UpdateButtons(false, false));
        }

        /// <summary>
        /// Update controls
        /// </summary>
        private void Competition_Changed(object sender, PropertyChangedEventArgs e)
        {
            // Competition changes are applied per property on the UI thread, except while the
            // guard is raised.
            if (m_InitCounter <= 0)
                RunOnUiThread(() => SetupCompetitionInfo(e.PropertyName));
        }

        /// <summary>
        /// Setup competition information for display in the competition panel.
        /// </summary>
        /// <param name="propertyName"></param>
        private void SetupCompetitionInfo(string propertyName, bool noButtons = false)
        {
            // A null propertyName refreshes every section. Otherwise only sections whose property
            // name matches, ignoring case, are updated, and noButtons skips every UpdateButtons
            // call.
            TcpCompetitionInfo ci = m_Referee.Competition;
            CompetitionType type = ci.Type ?? CompetitionType.Powerlifting;

            if ((propertyName == null) || (String.Compare(propertyName, "Name", true) == 0))
            {
                if (lblCompetitionName != null)
                    lblCompetitionName.Text = ci.Name;
            }
            // A type change can change the function text, so function labels are refreshed when a
            // function is assigned.
            if ((propertyName == null) || (String.Compare(propertyName, "Type", true) == 0))
            {
                if (m_Referee.Function != null)
                    UpdateFunctionAndOrStatus(true);
            }

            if (!noButtons)
            {
                // Type and Rules pass updateType so the pole dance panel can be swapped in or out;
                // repetition changes affect both colors and points.
                if ((propertyName == null) ||
                    (String.Compare(propertyName, "Repetitions", true) == 0))
                    UpdateButtons(true, true);
                else if ((String.Compare(propertyName, "Type", true) == 0) ||
                         (String.Compare(propertyName, "Rules", true) == 0))
                    UpdateButtons(true, false, true);
                else if (String.Compare(propertyName, "PointsForTechnique", true) == 0)
                    UpdateButtons(false, true);
            }

            if ((propertyName == null) || (String.Compare(propertyName, "Competitor", true) == 0) ||
                (String.Compare(propertyName, "Weight", true) == 0))
            {
                if (lblCompetitor != null)
                {
                    // With no competitor set, the label shows the athletics message or the
                    // no-lifter message, depending on the type.
                    lblCompetitor.Text = (ci.Competitor.IsEmpty())
                        ? ((ci.Type == CompetitionType.Athletics) ? Powerlifter.Properties.Messages.Athletics : Powerlifter.Properties.Messages.NoCurrentLifter)
                        : FormatHelper.FormatCompetitorName(ci.Competitor);
                    // Weight is appended to the competitor text only when there is no separate
                    // weight label, and the unit is added only when there is no unit label.
                    if ((lblWeight == null) && (ci.Weight != null))
                        lblCompetitor.Text += ", " + ci.Weight.Value.FormatNumber() + (lblUnit != null ? "" : (" " + MeasureHelper.FormatUnit(ci.Unit ?? MeasureUnit.Kilogram)));
                }
                // For pole dance the weight label shows the points total instead, through
                // UpdatePoleDancePoints.
                if (type == CompetitionType.PoleDance)
                {
                    if (lblUnit != null)
                        lblUnit.Visibility = ViewStates.Gone;
                    UpdatePoleDancePoints(null);
                }
                else
                {
                    // Missing weight shows "?" once an exercise is set, and stays blank before
                    // that.
                    if (lblWeight != null)
                        lblWeight.Text = (ci.Weight == null) ? ((ci.Exercise != null) ? "?" : "") : ci.Weight.Value.FormatNumber();
                    if (lblUnit != null)
                    {
                        lblUnit.Visibility = ViewStates.Visible;
                        lblUnit.Text = MeasureHelper.FormatUnit(ci.Unit ?? MeasureUnit.Kilogram);
                    }
                }
            }
        }

        private void VibrateByPreferences()
        {
            // Vibration defaults on. The duration comes from the string preference "vibration_ms",
            // default "80" ms, and zero or less disables it.
            if (m_Preferences.GetBoolean("vibration", true))
            {
                long lVib = Utils.ChangeType<long>(m_Preferences.GetString("vibration_ms", "80"));
                if (lVib > 0)
                    this.Vibrate(lVib);
            }
        }

        #endregion

        #region Button events

        private async void Button_Click(object sender, EventArgs e)
        {
            // Presses are dropped when the client is neither connected nor able to reconnect.
            if (!m_Referee.IsActive && !m_Referee.IsReconnectAllowed)
                return;

            try
            {
                // A reconnect is attempted first when possible. DoReconnectAsync swallows its own
                // failures, so the send is still tried afterward.
                if (!m_Referee.IsActive && m_Referee.IsReconnectAllowed)
                    await DoReconnectAsync();
                // The message is "SIGNAL " plus the button tag, for example "SIGNAL W,3".
                if (m_Referee.Send("SIGNAL " + ((sender as Button).Tag?.ToString() ?? "")))
                {
                    // Success vibrates and returns at once, so the delayed refresh below runs only
                    // after a failure.
                    VibrateByPreferences();
                    return;
                }
                else
                    RunOnUiThread(() =>
                    {
                        if (lblStatus != null)
                        {
                            lblStatus.Text = "ERROR: " + GetString(Resource.String.signal_not_sent);
                            pnlStatus.Visibility = ViewStates.Visible;
                        }
                    });
            }
            catch(Exception ex)
            {
                RunOnUiThread(() =>
                {
                    if (lblStatus != null)
                    {
                        lblStatus.Text = "ERROR: " + ex.Message.WhitespacesToSpaces(true);
                        pnlStatus.Visibility = ViewStates.Visible;
                    }
                });
            }

            (new Thread(() =>
            {
                // Five seconds after a failure, UpdateControls runs again and replaces the error
                // text with the normal status.
                Thread.Sleep(5000);
                RunOnUiThread(() => UpdateControls());
            })).Start();
        }

        #endregion

        #region Reconnect Worker and Worker Thread

        private void ReconnectWorker()
        {
            // Each tick sleeps 100 ms, so 50 ticks put about five seconds between reconnect
            // attempts.
            int watch = 0;
            // Loops while Threads.IsThreadActive() holds; Abort ends it through the
            // ThreadAbortException catch below.
            while (Threads.IsThreadActive())
            {
                try
                {
                    Thread.Sleep(100);
                    watch++;
                    if (watch >= 50)
                    {
                        // Fire-and-forget, so the tick loop keeps running. An attempt still in
                        // progress makes the next call return early because of the guard.
                        DoReconnect();
                        watch = 0;
                    }
                }
                catch (ThreadAbortException)
                {
                    break;
                }
            }
        }

        private async void DoReconnect()
        {
            // Lets the worker thread start an async reconnect without waiting on the Task.
            await DoReconnectAsync();
        }

        private async Task DoReconnectAsync()
        {
            // Nothing happens unless the activity allows reconnection and no other connect or init
            // holds the guard.
            if (!m_ReconnectAllowed || (m_InitCounter > 0))
                return;

            m_Attempts++;
            RunOnUiThread(() =>
            {
                if (lblStatus != null)
                {
                    // The status panel shows the attempt number through the "reconnecting" format
                    // string.
                    lblStatus.Text = string.Format(GetString(Resource.String.reconnecting), m_Attempts);
                    pnlStatus.Visibility = ViewStates.Visible;
                }
            });
            m_InitCounter++;
            try
            {
                // Reconnect blocks, so it runs on the thread pool. On success it repeats the
                // connect sequence: cancel the scan, initialize data, then synchronize time.
                await Task.Run(() =>
                {
                    m_Referee.Reconnect();
                    if (m_Referee.IsActive)
                    {
                        TryCancelScan();
                        m_Referee.InitializeData();
                        m_Referee.SynchTime();
                    }
                });
            }
            catch
            {
                (new Thread(() =>
                {
                    // A failed attempt refreshes the controls after one second so the panels
                    // reflect the failure.
                    Thread.Sleep(1000);
                    RunOnUiThread(() => UpdateControls());
                })).Start();
            }
            finally
            {
                // Released in every case, so the next tick or button press can try again.
                m_InitCounter--;
            }
        }

        #endregion

        #region Timer Events

        private async void Timer_Click(object sender, EventArgs e)
        {
            // Tags must be exactly "TIMER,<command>"; a missing tag or any other form is ignored.
            string[] cmd = (sender as Button)?.Tag?.ToString()?.Split(',');
            if ((cmd == null) || (cmd.Length != 2) || (cmd[0] != "TIMER"))
                return;

            if (!m_Referee.IsActive && !m_Referee.IsReconnectAllowed)
                return;

            bool bFailed = false;
            Powerlifter.Results.Propagators.TimerData tdLap = null;
            try
            {
                if (!m_Referee.IsActive && m_Referee.IsReconnectAllowed)
                    await DoReconnectAsync();

                if (String.Compare(cmd[1], "START", true) == 0)
                {
                    Powerlifter.Results.Propagators.TimerData _td = m_Timer.TimerData;
                    if (!_td.IsRunning)
                    {
                        // A stopped timer resumes from its elapsed time when some time has passed
                        // and it is a stopwatch or a countdown with time left. Otherwise it
                        // restarts from zero, for example a countdown whose Rest reached zero.
                        if ((_td.Elapsed > TimeSpan.Zero) && ((_td.Mode == TimerMode.Stopwatch) || ((_td.Rest ?? TimeSpan.Zero) > TimeSpan.Zero)))
                            m_Timer.StartTimer(_td.Period, _td.Elapsed);
                        else
                            m_Timer.StartTimer(_td.Period, TimeSpan.Zero);
                    }
                }
                else if (String.Compare(cmd[1], "LAP", true) == 0)
                {
                    // Lap returns a snapshot or null; vibration marks a recorded lap, and that
                    // snapshot, not the live data, is what gets displayed.
                    tdLap = m_Timer.Lap();
                    if (tdLap != null)
                        VibrateByPreferences();
                }
                else if (String.Compare(cmd[1], "STOP", true) == 0)
                    m_Timer.StopTimer();
                else if (String.Compare(cmd[1], "RESET", true) == 0)
                    m_Timer.ResetTimer(m_Timer.TimerData.Period);
                // Returning inside try still runs finally, but skips the delayed refresh thread,
                // which runs only after a caught exception.
                return;
            }
            catch (Exception ex)
            {
                bFailed = true;
                RunOnUiThread(() =>
                {
                    if (lblStatus != null)
                    {
                        lblStatus.Text = "ERROR: " + ex.Message.WhitespacesToSpaces(true);
                        pnlStatus.Visibility = ViewStates.Visible;
                    }
                });
            }
            finally
            {
                // The display is updated unless the command failed, preferring lap data when a lap
                // was taken.
                if (!bFailed)
                    RunOnUiThread(() => UpdateElapsedTime(tdLap ?? m_Timer.TimerData));
                // Buttons depend on the running state only for non-timekeepers and in stopwatch
                // mode, where Start becomes Lap.
                if ((m_Referee.Function != PersonFunction.Timekeeper) || (m_Timer.TimerData.Mode == TimerMode.Stopwatch))
                    UpdateButtons(false, false);
            }

            (new Thread(() =>
            {
                Thread.Sleep(5000);
                RunOnUiThread(() => UpdateControls());
            })).Start();
        }

        private void UpdateElapsedTime(Powerlifter.Results.Propagators.TimerData td, bool force = false)
        {
            // The value 60 is passed to MeasureValue.FormatTime as includedLowerPrecision.
            const int iLap = 60;

            // The competition fragment may not have created lblPeriod yet; nothing is shown until
            // it exists.
            if (lblPeriod == null)
                return;

            string sText;
            Color clr = Color.WhiteSmoke;
            if (td.Mode == TimerMode.Stopwatch)
            {
                // Stopwatch time is rounded to 0.1 s for pole dance and to 0.01 s for other types
                // before formatting.
                bool bSml = (m_Referee.Competition.Type == CompetitionType.PoleDance);
                decimal sz = bSml ? 0.1m : 0.01m;
                sText = MeasureValue.FormatTime(MeasureValue.Round((decimal)td.Elapsed.TotalSeconds, sz), MeasureUnit.Second, sz, includedLowerPrecision: (decimal)iLap);
            }
            else
            {
                // Countdown mode shows the remaining time, in red once the timer has timed out.
                if (td.IsTimeout)
                    clr = Color.Red;
                sText = FormatHelper.FormatTime(td.Rest ?? TimeSpan.Zero);
            }

            // Color and text are written only when they differ from the cached values, or when
            // forced after a new label has been bound.
            if ((!m_LastPeriodColor.HasValue) || force || (clr != m_LastPeriodColor))
            {
                lblPeriod.SetTextColor(clr);
                m_LastPeriodColor = clr;
            }
            if (((m_LastPeriodText == null) || force) || (sText != m_LastPeriodText))
            {
                lblPeriod.Text = sText;
                m_LastPeriodText = sText;
            }
        }

        private void Timer_StartedOrReset(Powerlifter.Results.Propagators.TimerData td)
        {
            // Timer events can come from the TimeController off the UI thread, so the display work
            // is queued through RunOnUiThread.
            RunOnUiThread(() =>
            {
                UpdateElapsedTime(td);
                if ((m_Referee.Function != PersonFunction.Timekeeper) || (td.Mode == TimerMode.Stopwatch))
                    UpdateButtons(false, false);
            });
        }

        private void Timer_Stopped(Powerlifter.Results.Propagators.TimerData td)
        {
            RunOnUiThread(() =>
            {
                UpdateElapsedTime(td);
                if ((m_Referee.Function != PersonFunction.Timekeeper) || (td.Mode == TimerMode.Stopwatch))
                    UpdateButtons(false, false);
            });
        }

        private void Timer_Tick(Powerlifter.Results.Propagators.TimerData td)
        {
            // Ticks only refresh the time text; the change check in UpdateElapsedTime keeps most
            // ticks from touching the label.
            RunOnUiThread(() => UpdateElapsedTime(td));
        }

        private void Timer_NewMessage(IPropagator propagator, PropagatorMessage msg)
        {
            // Only Initialize messages matter here; they resync the display and buttons from the
            // timer's current data.
            if (msg.Type == PropagatorMessageType.Initialize)
            {
                RunOnUiThread(() =>
                {
                    var _td = m_Timer.TimerData;
                    UpdateElapsedTime(_td);
                    if ((m_Referee.Function != PersonFunction.Timekeeper) || (_td.Mode == TimerMode.Stopwatch))
                        UpdateButtons(false, false);
                });
            }
        }

        #endregion

        #region Powerlifting Helpers

        /// <summary>
        /// Update pole dance points visually. This function can be called from the UI thread.
        /// </summary>
        /// <param name="requestedRow">Update only the requested row; or, null to update all rows.</param>
        private void UpdatePoleDancePoints(int? requestedRow = null)
        {        
            // Update label
            if (lblWeight != null)
                lblWeight.Text = (m_PoleDancePoints != null) ? m_PoleDancePoints.Value.FormatNumber() : "?";

            // Highlight values
            View[] rows = { pnlPoleDance_1, pnlPoleDance_2, pnlPoleDance_3, pnlPoleDance_4, pnlPoleDance_5 };
            // A null row updates rows 0 to 4; a given row updates only itself. For example,
            // requestedRow 2 repaints only pnlPoleDance_3.
            for (int i = (requestedRow ?? 0); i <= (requestedRow ?? (rows.Length - 1)); i++)
            {
                ViewGroup row = (rows[i] as ViewGroup);
                if (row == null)
                    continue;
                // Child 0 is the row number label, so button j shows m_PoleDancePointsAllowed[j -
                // 1].
                for (int j = 1; j < row.ChildCount; j++)
                {
                    Button btn = row.GetChildAt(j) as Button;
                    if (btn == null)
                        continue;
                    decimal pts = m_PoleDancePointsAllowed[j - 1];
                    // The button whose value equals the row's selection turns aqua; an unselected
                    // row gets null from GetValue, so it matches no button.
                    if (m_PoleDanceDetails.GetValue((i + 1).ToString(), (decimal?)null) == pts)
                        btn.SetBackgroundColor(Color.Aqua);
                    else
                        btn.SetBackgroundColor(Color.WhiteSmoke);
                }
            }

            if (btnPoleDance_Send != null)
            {
                // Send is enabled and blue only when all five rows have a value.
                if (m_PoleDanceDetails.Count == 5)
                    btnPoleDance_Send.SetBackgroundColor(Color.Blue);
                else
                    btnPoleDance_Send.SetBackgroundColor(Color.Gray);
                btnPoleDance_Send.Enabled = (m_PoleDanceDetails.Count == 5);
            }
        }

        #region Pole Dance Events

        private async void PoleDance_Click(object sender, EventArgs e)
        {
            // Reset clears every selection and the sum, repaints all rows and lets UpdateButtons
            // bring Start back if it applies.
            if (sender == btnPoleDance_Reset)
            {
                m_PoleDanceDetails.Clear();
                m_PoleDancePoints = null;
                UpdatePoleDancePoints(null);
                UpdateButtons(false, false);
            }
            else if (sender == btnPoleDance_Send)
            {
                // Nothing is sent before any point is chosen, or when the client can neither send
                // nor reconnect.
                if ((m_PoleDancePoints == null) || (!m_Referee.IsActive && !m_Referee.IsReconnectAllowed))
                    return;

                try
                {
                    if (!m_Referee.IsActive && m_Referee.IsReconnectAllowed)
                        await DoReconnectAsync();

                    StringBuilder sb = new StringBuilder();
                    // The message is "SIGNAL ," then the total, then ",row:value" for each
                    // selected row in dictionary order, with numbers formatted by
                    // XmlUtils.GetValueForXml.
                    sb.Append("SIGNAL ,");
                    sb.Append(XmlUtils.GetValueForXml(m_PoleDancePoints.Value));
                    foreach (KeyValuePair<string, decimal> kvp in m_PoleDanceDetails)
                    {
                        sb.Append(',').Append(kvp.Key).Append(':');
                        sb.Append(XmlUtils.GetValueForXml(kvp.Value));
                    }
                    // As with Button_Click, success vibrates and returns, and only a failure
                    // schedules the five-second refresh below.
                    if (m_Referee.Send(sb.ToString()))
                    {
                        VibrateByPreferences();
                        return;
                    }
                    else
                        RunOnUiThread(() =>
                        {
                            if (lblStatus != null)
                            {
                                lblStatus.Text = "ERROR: " + GetString(Resource.String.signal_not_sent);
                                pnlStatus.Visibility = ViewStates.Visible;
                            }
                        });
                }
                catch (Exception ex)
                {
                    RunOnUiThread(() =>
                    {
                        if (lblStatus != null)
                        {
                            lblStatus.Text = "ERROR: " + ex.Message.WhitespacesToSpaces(true);
                            pnlStatus.Visibility = ViewStates.Visible;
                        }
                    });
                }

                (new Thread(() =>
                {
                    Thread.Sleep(5000);
                    RunOnUiThread(() => UpdateControls());
                })).Start();
            }
            else if (sender == btnPoleDance_Start)
            {
                // Start toggles: a running timer is reset to zero, and a stopped one starts from
                // zero.
                if (m_Timer.TimerData.IsRunning)
                    m_Timer.ResetTimer(null, TimeSpan.Zero);
                else
                    m_Timer.StartTimer(null, TimeSpan.Zero);
                UpdateButtons(false, false, false);
            }
            else
            {
                // Anything else is a generated point button whose tag has the form "row|points".
                string[] data = (sender as Button)?.Tag?.ToString()?.Split('|');
                if ((data == null) || (data.Length != 2))
                    return;
                string key = data[0];
                decimal points = data[1].ParseDecimal();
                // Choosing a row again overwrites its earlier value.
                m_PoleDanceDetails.SetValue(key, points);

                // The sum is rebuilt from every row; for example, row 1 at -3 plus row 2 at 4
                // gives 1.
                m_PoleDancePoints = 0;
                foreach (KeyValuePair<string, decimal> kvp in m_PoleDanceDetails)
                    m_PoleDancePoints += kvp.Value;

                // Only the touched row is repainted, with the one-based key turned into a
                // zero-based index.
                UpdatePoleDancePoints(key.ParseInt() - 1);
                UpdateButtons(false, false);
            }
        }

        #endregion

        #endregion

        #region UDP Scanner

        private CancellationTokenSource m_ScanCancel;
        private long m_ScanCounter;

        /// <summary>
        /// Cancels and disposes the current scan token and always clears the field; a token that
        /// was already disposed is ignored.
        /// </summary>
        private void TryCancelScan()
        {
            if (m_ScanCancel == null)
                return;

            try
            {
                m_ScanCancel.Cancel();
                m_ScanCancel.Dispose();
            }
            catch (ObjectDisposedException)
            {
            }
            finally
            {
                m_ScanCancel = null;
            }
        }

        private void Scan()
        {
            TryCancelScan();
            
            // The new token is handed to the worker as state, so a later Scan cancels only its own
            // token and never this one.
            m_ScanCancel = new CancellationTokenSource();
            ThreadPool.QueueUserWorkItem(state =>
            {
                List<IPAddress> detected = new List<IPAddress>(10);
                // Gathers the IPv4 addresses, those with a 4-byte raw address, of every interface
                // that is up and not loopback.
                IEnumeration interfaces = NetworkInterface.NetworkInterfaces;
                while (interfaces.HasMoreElements)
                {
                    NetworkInterface nif = (NetworkInterface)interfaces.NextElement();
                    if (nif.IsUp && !nif.IsLoopback)
                    {
                        IEnumeration addrs = nif.InetAddresses;
                        while (addrs.HasMoreElements)
                        {
                            InetAddress iNet = (InetAddress)addrs.NextElement();
                            byte[] raw = iNet.GetAddress();
                            if (raw.Length == 4)
                                detected.Add(new IPAddress(raw));
                        }
                    }
                }

                // If no interface gave an address, the IPv4 entries that DNS returns for the host
                // name are used.
                if (detected.Count == 0)
                {
                    IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());
                    foreach (IPAddress ip in host.AddressList)
                    {
                        if (ip.AddressFamily == AddressFamily.InterNetwork)
                            detected.Add(ip);
                    }
                }

                try
                {
                    CancellationTokenSource cts = (CancellationTokenSource)state;
                    foreach (IPAddress ip in detected)
                    {
                        // Scanning stops once a reply has cancelled the token or the thread is
                        // being aborted.
                        if (Threads.IsThreadAborting() || cts.IsCancellationRequested)
                            break;

                        // A loopback address is probed by itself; any other address has its whole
                        // /24 probed.
                        if (IPAddress.IsLoopback(ip))
                            Ping(ip, cts);
                        else
                        {
                            byte[] raw = ip.GetAddressBytes();
                            // Each step probes two hosts, i and i + 127, so the last octet covers
                            // 1 to 254; for an address a.b.c.x the first step probes a.b.c.1 and
                            // a.b.c.128.
                            for (byte i = 1; i < 128; i++)
                            {
                                if (Threads.IsThreadAborting() || cts.IsCancellationRequested)
                                    break;
                                raw[3] = i;
                                Ping(new IPAddress(raw), cts);
                                raw[3] = (byte)(i + 127);
                                Ping(new IPAddress(raw), cts);
                            }
                        }
                    }
                }
                catch (ThreadAbortException)
                {
                }

            }, m_ScanCancel);
        }

        /// <summary>
        /// Ping a specified IP address.
        /// </summary>
        /// <param name="ip">IP address of ping.</param>
        private void Ping(IPAddress ip, CancellationTokenSource cts)
        {
            // Counts probes still in flight; the handler's finally decrements it, and the count
            // decides how the next probe is dispatched.
            System.Threading.Interlocked.Increment(ref m_ScanCounter);
            var pingHandler = new GenericEventHandler<object>(state =>
            {
                object[] param = (object[])state;
                IPAddress addr = (IPAddress)param[0];
                CancellationTokenSource cts2 = (CancellationTokenSource)param[1];
                System.Net.Sockets.UdpClient client = null;
                try
                {
                    // A probe already cancelled before sending does nothing; after a reply is
                    // found the remaining probes end here or after their send.
                    if (cts2.IsCancellationRequested)
                        return;

                    client = new System.Net.Sockets.UdpClient();
                    // Each probe waits at most 1500 ms; a receive timeout throws and is swallowed
                    // by the empty catch.
                    client.Client.SendTimeout = 1500;
                    client.Client.ReceiveTimeout = 1500;
                    client.Send(UDP_Ping, UDP_Ping.Length, new IPEndPoint(addr, 9125));

                    if (cts2.IsCancellationRequested)
                        return;

                    IPEndPoint from = null;
                    byte[] resp = client.Receive(ref from);
                    if ((resp == null) || (resp.Length == 0) || (from == null))
                        return;

                    // The reply is split on ';' and its first field is taken as the machine name,
                    // stored under the lock with the reply's sender address.
                    string[] reply = Encoding.UTF8.GetString(resp).Split(';');
                    string machineName = reply[0];
                    lock (m_IPLock)
                    {
                        m_IPLookup.SetValue(machineName, from.Address);
                    }

                    RunOnUiThread(() =>
                    {
                        // The host field is filled, and auto-connect runs when the "autoconnect"
                        // preference is on (default true), only while the client is neither
                        // connected nor connecting.
                        if (!m_Referee.IsActive && !m_Referee.IsConnecting)
                        {
                            edtHost.Text = machineName;
                            if (m_Preferences.GetBoolean("autoconnect", true))
                                btnConnect_Click(this, EventArgs.Empty);
                        }
                    });

                    // The first answering server cancels the whole scan, which stops the outer
                    // loop and makes pending probes return early.
                    if (!cts2.IsCancellationRequested)
                        cts2.Cancel();
                }
                catch
                {
                }
                finally
                {
                    System.Threading.Interlocked.Decrement(ref m_ScanCounter);
                    client?.Dispose();
                }
            });

            long lTemp = System.Threading.Interlocked.Read(ref m_ScanCounter);
            // Below 255 probes in flight, each probe gets its own thread; at 255 or more, new
            // probes are queued to the thread pool instead.
            if (lTemp >= 255)
                ThreadPool.QueueUserWorkItem(state =>
                {
                    pingHandler(state);
                }, new object[] { ip, cts });
            else
            {
                Thread thr = new Thread((object state) =>
                {
                    pingHandler(state);
                });
                thr.Start(new object[] { ip, cts });
            }
        }

        #endregion
    }

}
