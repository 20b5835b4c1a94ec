using System;
using UnityEngine;

/// <summary>
/// One day's event: DailyEventManager picks it by Day, DailyEventPopup shows its texts and icon
/// set, applies its bonus with InitialSetup and takes the previous day's off with RemoveBonus.
/// </summary>
public interface IDailyEvent
{
	DayOfWeek Day { get; }

	string Title { get; }

	string DefinitionTitle { get; }

	string Definition { get; }

	GameObject IconSet { get; }

	void GetItNow();

	void InitialSetup();

	void RemoveBonus();
}
