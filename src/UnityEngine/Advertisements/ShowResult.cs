/*
 * Three possible outcomes of showing an ad: Failed, Skipped or Finished.
 */
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }
}
