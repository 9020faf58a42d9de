using System;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;

namespace Braradex.Silverlight.Controls
{
    /// <summary>
    /// A simple UI for showing its content if the application is online, else shows a separate UI if it is offline.
    /// For example, use this for a pretty 'no internet connection available' message.
    /// This is useful for applications that require an online connection.
    /// </summary>
    [TemplatePart(Name = "OnlineContentRoot", Type = typeof(Panel))]
    [TemplatePart(Name = "OfflineContentRoot", Type = typeof(Panel))]
    [TemplateVisualState(GroupName = "OnlineOfflineStates", Name = "Online")]
    [TemplateVisualState(GroupName = "OnlineOfflineStates", Name = "Offline")]
    public class OnlineOfflineControl : Control
    {
        public static DependencyProperty IsOnlineProperty = DependencyProperty.Register("IsOnline",
            typeof (bool), typeof (OnlineOfflineControl), null);

        public static DependencyProperty OnlineContentProperty = DependencyProperty.Register("OnlineContent",
            typeof (object), typeof (OnlineOfflineControl), null);

        public static DependencyProperty OfflineContentProperty = DependencyProperty.Register("OfflineContent",
            typeof (object), typeof (OnlineOfflineControl), null);

        private EventHandler onNetworkStatusChanged;

        private Panel onlineUI;
        private Panel offlineUI;

        public OnlineOfflineControl()
        {
            // Makes the control pick up its default style keyed by this type.
            DefaultStyleKey = typeof (OnlineOfflineControl);
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            DetermineNetworkStatus();
            UpdateOnlineOfflineUI();
            // Subscribed only after the first status check, so the initial state comes from the
            // direct call above rather than from an address change.
            NetworkChange.NetworkAddressChanged += OnNetworkAddressChanged;
        }

        /// <summary>
        /// Leaves the static event when the control leaves the tree, so it is not kept alive;
        /// the next Loaded subscribes again.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            NetworkChange.NetworkAddressChanged -= OnNetworkAddressChanged;
        }

        private void DetermineNetworkStatus()
        {
            IsOnline = NetworkInterface.GetIsNetworkAvailable();
        }

        private void OnNetworkAddressChanged(object sender, EventArgs e)
        {
            // The event comes on a worker thread, and the control is updated on its own.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                DetermineNetworkStatus();
                UpdateOnlineOfflineUI();
            }));
        }

        public override void OnApplyTemplate()
        {
            onlineUI = GetTemplateChild("OnlineContentRoot") as Panel;
            offlineUI = GetTemplateChild("OfflineContentRoot") as Panel;

            // The parts are looked up as Panel; if the template lacks them or uses another type,
            // the fields are null, and only visual states drive the look.
            base.OnApplyTemplate();

            // Reapplies the current status so a template applied after Loaded still shows the
            // right state.
            UpdateOnlineOfflineUI();
        }

        public bool IsOnline
        {
            get { return (bool) GetValue(IsOnlineProperty); }
            internal set
            {
                SetValue(IsOnlineProperty, value);
                // Raised on every set, even when the value did not change, so subscribers may see
                // repeated notifications with the same status.
                if (onNetworkStatusChanged != null)
                    onNetworkStatusChanged(IsOnline, EventArgs.Empty);
            }
        }

        public object OnlineContent
        {
            get { return GetValue(OnlineContentProperty); }
            set
            {
                SetValue(OnlineContentProperty, value);
            }
        }

        public object OfflineContent
        {
            get { return GetValue(OfflineContentProperty); }
            set
            {
                SetValue(OfflineContentProperty, value);
            }
        }

        /// <summary>
        /// This event is raised when the IsOnline property is set.
        /// </summary>
        public event EventHandler OnNetworkStatusChanged
        {
            // Explicit accessors keep the backing delegate in a field that the IsOnline setter
            // invokes directly.
            add { onNetworkStatusChanged = (EventHandler) Delegate.Combine(onNetworkStatusChanged, value); }
            remove { onNetworkStatusChanged = (EventHandler) Delegate.Remove(onNetworkStatusChanged, value); }
        }

        private void UpdateOnlineOfflineUI()
        {
            // The names must match the TemplateVisualState names declared on this class, or
            // GoToState finds no state and the look does not change.
            string onlineOfflineState = IsOnline ? "Online" : "Offline";
            VisualStateManager.GoToState(this, onlineOfflineState, true);
        }
    }
}
