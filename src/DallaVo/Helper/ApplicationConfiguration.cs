/*
 * Holds the build's target platform, its index and name, and branch and commit identifiers, shown
 * read-only in the inspector; ToString returns the GetDebugString output.
 */
using Jimmy;
using Unity;
using UnityEngine;

namespace DallaVo.Helper
{
	public class ApplicationConfiguration : UnityScriptableObject
	{
		public enum Platform
		{
			Android	= 2,
			iOS		= 3,
			OSX		= 4,
			Windows	= 5,
			Amazon	= 6
		}
		
		
		[SerializeField,ReadOnlyInInspector] public Platform	CurrentPlatform;
		[SerializeField,ReadOnlyInInspector] public int			CurrentPlatformIndex;
		[SerializeField,ReadOnlyInInspector] public string		CurrentPlatformName;
		[ReadOnlyInInspector] public string		branch;
		[ReadOnlyInInspector] public string		commitHash;


		public override string ToString() => this.GetDebugString();
	}
}
