/*
 * Two enums whose values select a verify mode and a store search strategy.
 */
using UnityEngine;
using OnePF;

namespace OnePF
{
	 public enum OptionsVerifyMode
	{
		VERIFY_EVERYTHING, VERIFY_SKIP, VERIFY_ONLY_KNOWN
	}

	 public enum SearchStrategy { INSTALLER, BEST_FIT, INSTALLER_THEN_BEST_FIT }
}
