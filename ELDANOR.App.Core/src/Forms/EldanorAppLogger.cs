/*
 * Sends errors to App Center Crashes and anomaly and usage events to App Center Analytics. Each
 * method builds a new property dictionary that starts with the customer name from the running
 * EldanorApp, adds its own fixed keys and then appends the caller's pairs.
 */
namespace ELDANOR.App.Core.Forms
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using Interfaces.Services;
	using Microsoft.AppCenter.Analytics;
	using Microsoft.AppCenter.Crashes;
	using ELDANOR.Data.Api.Interfaces;
	using Xamarin.Forms;


	public class EldanorAppLogger : ILogger
	{
		/// <summary>
		/// The method name, source path and line number come from the call site unless the caller
		/// passes them, and are sent as properties, with the line number as text.
		/// </summary>
		public void LogException(Exception ex, IDictionary<string, string> messages = null, [CallerMemberName] string memberName = null, [CallerFilePath] string filePath = null, [CallerLineNumber] int lineNumber = 0)
		{
			// Falls back to "UNDEFINED" when the current application is not a EldanorApp or returns no
			// customer name.
			var customerName = (Application.Current as EldanorApp)?.GetCustomerName() ?? "UNDEFINED";
			var properties = new Dictionary<string, string>
			{
				{"Customer", customerName},
			 	{"Method name", memberName },
			 	{"Source Path", filePath },
			 	{"Line Number", lineNumber.ToString() },
			};
			


			if (messages != null)
			{
				foreach (var keyValue in messages)
				{
					// Add throws ArgumentException when a caller key equals a fixed key, so extra
					// messages need other names.
					properties.Add(keyValue.Key, keyValue.Value);
				}
			}

			Crashes.TrackError(ex, properties);
		}

		public void LogAnomaly(IDictionary<string, string> content, [CallerFilePath] string filePath = null, [CallerMemberName] string memberName = null)
		{
		

			var customerName = (Application.Current as EldanorApp)?.GetCustomerName() ?? "UNDEFINED";

			var properties = new Dictionary<string, string>
			{
				{"Customer", customerName},
			};
			if (content != null)
			{
				foreach (var keyValue in content)
				{
					properties.Add(keyValue.Key, keyValue.Value);
				}
			}

			var fileName = Path.GetFileNameWithoutExtension(filePath);

			// The path may come from another operating system, and Path strips only its own
			// separator: "C:\src\Home.cs" read on iOS stays "C:\src\Home" until the backslash
			// split leaves "Home".
			if (fileName.Contains("/"))
			{
				fileName = fileName.Split('/').Last();
			}

			// Find UNIX and WIN occurences
			if (fileName.Contains("\\"))
			{
				fileName = fileName.Split('\\').Last();
			}

			// The event name joins file and member, for example "Home.OnLoad".
			Analytics.TrackEvent($"{fileName}.{memberName}", properties);
		}

		public void LogAnalytic(string memberName, IDictionary<string, string> content)
		{
		

			var authService = (Application.Current as EldanorApp)?.Resolve<IAuthService>();
			var customerName = (Application.Current as EldanorApp)?.GetCustomerName() ?? "UNDEFINED";

			var userStatus = new List<string>();

			// Both flags may hold, which gives "Employee, Student". With no auth service or
			// neither flag set, the status is "N/A".
			if (authService != null && authService.IsEmployee)
			{
				userStatus.Add("Employee");
			}

			if (authService != null && authService.IsStudent)
			{
				userStatus.Add("Student");
			}

			var properties = new Dictionary<string, string>
			{
				{"Customer", customerName},
				{"User status", userStatus.Count > 0 ? string.Join(", ", userStatus) : "N/A"}
			};
			
			if (content != null)
			{
				foreach (var keyValue in content)
				{
					properties.Add(keyValue.Key, keyValue.Value);
				}
			}

			// Unlike LogAnomaly, the name is used as given, with no file prefix.
			Analytics.TrackEvent(memberName, properties);
		}
	}
}
