/*
 * Immediate-mode debug panel whose buttons each call one Localytics method with fixed sample
 * values: init, custom dimensions, session start, customer id, logging and event tagging with or
 * without attributes. OnGUI runs on each GUI pass, and a button's call fires on the pass in which
 * it is clicked.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Prime31
{
	public class LocalyticsUIManager : MonoBehaviourGUI
	{
		void OnGUI()
		{
			beginColumn();

			if( GUILayout.Button( "Init" ) )
			{
				Localytics.init( null );
			}

			if( GUILayout.Button( "Set Custom Dimensions" ) )
			{
				Localytics.setCustomDimension( 1, "the value" );
				Localytics.setCustomDimension( 2, "another value" );
			}

			if( GUILayout.Button( "Start Session" ) )
			{
				Localytics.startSession();
			}

			if( GUILayout.Button( "Set Customer Id" ) )
			{
				Localytics.setCustomerId( "unique-id" );
			}

			if( GUILayout.Button( "Enable Logging" ) )
			{
				Localytics.setLoggingEnabled( true );
			}

			if( GUILayout.Button( "Tag Event" ) )
			{
				Localytics.tagEvent( "My fancy event" );
			}

			if( GUILayout.Button( "Tag Event + Attributes" ) )
			{
				// Attributes are string-to-string pairs; this sample sends two entries.
				var attributes = new Dictionary<string,string> { { "key", "value" }, { "another", "one" } };
				Localytics.tagEventWithAttributes( "even fancier event", attributes );
			}

			endColumn();
		}
	}

	public class LocalyticsGUIManager : MonoBehaviourGUI
	{
	}
}
