/*
 * Schedules local push notifications on Android through a Java notification plugin. Public entry
 * points schedule fixed retention reminders or life refill reminders from delays given by the life
 * timer. The private chain localizes the message, turns the delay into seconds and calls the
 * plugin's static methods by name through JNI, passing the native icon and colour settings.
 */
namespace Modules.App.Services.LocalNotifications
{
    using Common;
    using Modules.App.Services.Base;
    using Modules.App.Services.Const;
    using Modules.App.Services.Client;
    using UnityEngine;
    using System;

    public class LocalNotificationsService : ServiceBase
    {
        /// <summary>
        /// Passed to the plugin as its int value, so the member order (0, 1, 2) must match what the
        /// Java side expects.
        /// </summary>
        enum NotificationExecuteMode
        {
            Inexact,
            Exact,
            ExactAndAllowWhileIdle
        }

#region Platform specific call
        /// <summary>
        /// Java class names resolved at runtime by name; renaming them breaks the calls without a
        /// compile error.
        /// </summary>
        private const string AndroidClassName = "net.agasper.unitynotification.UnityNotificationManager";
        private const string AndroidMainActivityClassName = "com.lanmeza.vbconnect.MainActivity";
#endregion

        /// <summary>
        /// Each notification kind has its own fixed id passed with every call.
        /// </summary>
        private const int FirstRetentionNotificationID = 1;
        private const int SecondRetentionNotificationID = 2;
        private const int LifeRestoredNotificationID = 3;
        private const int AllLifesRestoredNotificationID = 4;

        private void DebugLog(string log)
        {
            Common.Utils.DebugUtils.Log(log, Common.Utils.DebugGroup.LocalNotification);
        }

        public LocalNotificationsService()
        {
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public void SetRetentionNotifications()
        {
            this.ConfigureRetentionNotifications();
        }

        /// <summary>
        /// Called by the life timer with the delay to the next life and to full lives.
        /// </summary>
        public void SetLifesRestoredNotifications(TimeSpan oneLifeRestoreTime, TimeSpan allLifesRestoreTime)
        {
            DebugLog(string.Format("LocalNotificationsService: Life restored time 1:{0}  2:{1}", oneLifeRestoreTime, allLifesRestoreTime));
            this.ConfigureLifesRestoredNotifications(oneLifeRestoreTime, allLifesRestoreTime);
        }

        private void ConfigureRetentionNotifications()
        {
            CancelNotification(FirstRetentionNotificationID);
            CancelNotification(SecondRetentionNotificationID);

			// Fixed delays measured from the time of the call, so each call reschedules them from
			// now.
			TimeSpan twoDays = new TimeSpan(2, 0, 0, 0);
			TimeSpan week = new TimeSpan(7, 0, 0, 0);

			CreateNotification(AppTexts.Game_Title, AppTexts.Notifications_FirstRetentionMessageKey, twoDays, FirstRetentionNotificationID);
			CreateNotification(AppTexts.Game_Title, AppTexts.Notifications_SecondRetentionMessageKey, week, SecondRetentionNotificationID);
        }

        private void ConfigureLifesRestoredNotifications(TimeSpan oneLifeRestoreTime, TimeSpan allLifesRestoreTime)
        {
            CancelNotification(LifeRestoredNotificationID);
            CancelNotification(AllLifesRestoredNotificationID);

            // Skips the single-life notice when only one life is missing, which makes both delays
            // equal, or when it would fire within 30 seconds.
            if (oneLifeRestoreTime != allLifesRestoreTime && oneLifeRestoreTime.TotalSeconds > 30)
            {
                CreateNotification(AppTexts.Game_Title, AppTexts.Notifications_LifeRestoredMessageKey, oneLifeRestoreTime, LifeRestoredNotificationID);
            }

            CreateNotification(AppTexts.Game_Title, AppTexts.Notifications_AllLifesRestoredMessageKey, allLifesRestoreTime, AllLifesRestoredNotificationID);
        }

        private void CreateNotification(string titleKey, string messageKey, TimeSpan delay, int id)
        {
            // Only the message is localized; the title is passed as given.
            string message = this._appInject.LocalizationService.Get(messageKey);
            string title = titleKey;
            DebugLog(string.Format("LocalNotificationsService: setting notification. title:{0}  message:{1} time delay: {2} id:{3}", title, message, delay, id));
            CreateAndroidNotification(id, title, message, delay);
        }

        private void CancelAllNotifications()
        {
            CancelAllAndroidNotifications();
        }

        private void CancelNotification(int id)
        {
        }

#region Android specific methods
        private void CreateAndroidNotification(int id, string title, string message, TimeSpan delay)
        {
            // The int cast drops fractions, e.g. 90.9 s becomes 90, and SendNotification
            // multiplies by 1000 to get milliseconds.
            SendNotification(id
                , (int)delay.TotalSeconds // in seconds
                , title
                , message
                , Color.red           // background color for large icon
                , sound: true
                , vibrate: true
                , lights: true
                , bigIcon: string.Empty
                , executeMode: NotificationExecuteMode.Inexact
                );
        }

        private void SendNotification(int id, long delay, string title, string message, Color32 bgColor,
                              bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "",
                              NotificationExecuteMode executeMode = NotificationExecuteMode.Inexact)
        {
            AndroidJavaClass notificationManager = new AndroidJavaClass(AndroidClassName);
            if (notificationManager != null)
            {
                string smallIcon = "notify_icon_small";
                // From API level 21 the white small icon is used; both icon names must exist as
                // Android resources.
                if (GetSDKLevel() >= 21)
                {
                    smallIcon = "notify_icon_small_white";
                }

                // Arguments must match the Java method's order; the colour is packed as red*65536
                // + green*256 + blue with alpha dropped, so red becomes 16,711,680.
                notificationManager.CallStatic("SetNotification",
                              id, delay * 1000, title, message, message,
                              sound ? 1 : 0, vibrate ? 1 : 0, lights ? 1 : 0, "notify_icon_big", smallIcon,
                              bgColor.r * 256 * 256 + bgColor.g * 256 + bgColor.b,
                              (int)executeMode, AndroidMainActivityClassName);
            }
        }

        private void CancelAndroidNotification(int id)
        {
            AndroidJavaClass notificationManager = new AndroidJavaClass(AndroidClassName);
            if (notificationManager != null)
            {
                notificationManager.CallStatic("CancelNotification", id);
            }
        }

        private void CancelAllAndroidNotifications()
        {
            AndroidJavaObject notificationManager = new AndroidJavaObject(AndroidClassName);
            if (notificationManager != null)
            {
                notificationManager.CallStatic("CancelAll");
            }
        }

        /// <summary>
        /// Reads Build.VERSION.SDK_INT through raw JNI calls.
        /// </summary>
        private int GetSDKLevel()
        {
            int sdkLevel = 0;
            IntPtr versionClass = AndroidJNI.FindClass("android.os.Build$VERSION");
            IntPtr sdkIntFieldID = AndroidJNI.GetStaticFieldID(versionClass, "SDK_INT", "I");
            sdkLevel = AndroidJNI.GetStaticIntField(versionClass, sdkIntFieldID);
            return sdkLevel;
        }
#endregion
    }
}
