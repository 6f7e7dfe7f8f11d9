/*
 * Reads push notification JSON into the concrete BasePushNotificationItem subclass named by its
 * numeric type field. ReadJson loads the whole object, and Create reads the type and turns the
 * enum member's name into a class named "<Name>PushNotification". That class is instantiated and
 * the serializer then fills it from the same JSON. A missing, undefined or unmatched type gives an
 * UnknownPushNotification, which is populated the same way.
 */
using System;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ELDANOR.Common;
using ELDANOR.Data.Models.App.Notifications;

namespace ELDANOR.App.Core.Serializers
{
    /// <summary>
    /// Converter to deserialize the push notification to the correct class specified by the Type property.
    /// </summary>
    public class PushNotificationConverter : JsonConverter
    {
        protected BasePushNotificationItem Create(Type objectType, JObject dataObj)
        {
            // Both "type" and "Type" keys are accepted, and the lowercase key is checked first.
            var type = (dataObj["type"] ?? dataObj["Type"])?.Value<int>();

            if (type == null)
            {
                return new UnknownPushNotification();
            }

            // An undefined value would format as a bare number that matches no class name, so it
            // is rejected here.
            if (!Enum.IsDefined(typeof(NotificationType), type.Value))
            {
                return new UnknownPushNotification();
            }

            var resolveType = ResolveType((NotificationType)type.Value);

            if (resolveType != null)
            {
                // The resolved class needs a public parameterless constructor, or Activator
                // throws.
                return (BasePushNotificationItem)Activator.CreateInstance(resolveType);
            }

            return new UnknownPushNotification();
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(BasePushNotificationItem).IsAssignableFrom(objectType);
        }

        /// <summary>
        /// With CanWrite false, Json.NET serializes these objects its default way and never calls
        /// WriteJson.
        /// </summary>
        public override bool CanWrite => false;

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
            JsonSerializer serializer)
        {
            // Loading into a JObject lets the input be read twice, once for the type and once by
            // Populate.
            var jsonObject = JObject.Load(reader);
            var target = Create(objectType, jsonObject);

            serializer.Populate(jsonObject.CreateReader(), target);

            return target;
        }

        
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
        }

        private static Type ResolveType(NotificationType notificationType)
        {
            var typePushNotification = typeof(BasePushNotificationItem);
            var assembly = typePushNotification.GetTypeInfo().Assembly;
            var notificationName = notificationType.ToString("G");
            // Only exported, concrete classes in the assembly that defines
            // BasePushNotificationItem are searched. The name match ignores case and the first
            // match wins, so a member named Foo finds class FooPushNotification.
            return assembly.ExportedTypes.Where(t => typePushNotification.IsAssignableFrom(t) && t.GetTypeInfo().IsClass && !t.GetTypeInfo().IsAbstract)
                .FirstOrDefault(t => t.Name.ToLower() == (notificationName + "PushNotification").ToLower());
        }
    }
}
