/*
 * Guard helpers that throw ArgumentNullException when a reference is null, or when a sequence is
 * null or has no elements. The message carries the calling member's name, which CallerMemberName
 * fills in, and the given parameter name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace ELDANOR.App.Core.Helpers
{
    public static class Assert
    {
        public static void NotNull<T>(
            T model,
            string paramName,
            [CallerMemberName] string callerName = null
        ) where T : class
        {
            if (model != null)
            {
                return;
            }

            throw new ArgumentNullException($"({callerName}) - Variable {paramName} was null!");
        }

        public static void NotNullOrEmpty<T>(
            IEnumerable<T> model,
            string paramName,
            [CallerMemberName] string callerName = null
        )
        {
            // Any() stops after the first element, so it starts a lazy sequence but does not run
            // it to the end.
            if (model != null && model.Any())
            {
                return;
            }

            throw new ArgumentNullException($"({callerName}) - Collection {paramName} was null or empty!");
        }
    }
}
