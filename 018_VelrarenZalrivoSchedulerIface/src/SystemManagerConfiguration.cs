/*
 * Holds three public integer settings for system messages, labelled through configuration
 * attributes, and exposes them as TimeSpan values.
 */
using System;
using Velraren.Zalrivo.Management.Iface;

namespace Velraren.Zalrivo.Scheduler.Iface
{
    [ConfigurationClass("System message configuration")]
    public class SystemManagerConfiguration
    {
        [ConfigurationItem("Maximum age for read messages")]
        public int MaxRead;

        [ConfigurationItem("Maximum age for unread messages")]
        public int MaxUnread;

        [ConfigurationItem("Resend span (hours)")]
        public int ForceResendHours;

        /// <summary>
        /// The defaults are 100 days for read messages, 100 days for unread messages, and a resend
        /// every 24 hours.
        /// </summary>
        public SystemManagerConfiguration()
        {
            MaxRead = 100;
            MaxUnread = 100;
            ForceResendHours = 24;
        }

        /// <summary>
        /// MaxRead and MaxUnread count days; for example, the default 100 becomes a 100-day span.
        /// </summary>
        public TimeSpan MaxReadAge { get { return TimeSpan.FromDays(MaxRead); } }
        public TimeSpan MaxUnreadAge { get { return TimeSpan.FromDays(MaxUnread); } }

        public Type ResourceType { get; set; }

        public TimeSpan ForceResend { get { return TimeSpan.FromHours(ForceResendHours); } }

    }
}
