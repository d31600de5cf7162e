/*
 * Holds one player event (its type, properties, customer ids, project token and time) and turns it
 * into a nested dictionary. That dictionary names the track endpoint and carries the event fields
 * as its data. The time is fixed when the command is built, and Execute builds a new dictionary
 * from the stored fields on every call.
 */
using System.Collections.Generic;

namespace Infinario.Commands
{
    internal class TrackCommand : Command
    {
        private string eventType;
        private Dictionary<string, object> properties;
        private double timestamp;
        private Dictionary<string, object> ids;
        private string projectToken;

        public TrackCommand(string eventType, Dictionary<string, object> properties, double timestamp, string projectToken, Dictionary<string, object> ids)
        {
            this.eventType = eventType;
            this.properties = properties;
            // An undefined timestamp is replaced by the current time when the command is built,
            // not when Execute runs.
            this.timestamp = Utils.IsDoubleDefined(timestamp) ? timestamp : Utils.GetCurrentTimestamp();
            this.ids = ids;
            this.projectToken = projectToken;
        }

        public object Execute()
        {
            return new Dictionary<string, object>
            {
                {"name", Constants.ENDPOINT_TRACK},
                {"data", new Dictionary<string, object>
                    {
                        {"customer_ids", ids},
                        { "project_id",  projectToken},
                        {"type", eventType},
                        {"properties", properties ?? new Dictionary<string, object>()},
                        {"timestamp", timestamp}
                    }
                },
            };
        }
    }
}
