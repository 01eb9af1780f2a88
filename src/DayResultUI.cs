/*
 * Shows a face and a matching localized label for a day's result value, with higher values
 * choosing lower face indices.
 */
using UnityEngine;

public class DayResultUI : ClipUI
{
    #region FIELDS
    private IndexImageListUI faceList;
    private LabelUI dayLabel;
    #endregion FIELDS

    #region OVERRIDE_METHODS
    protected override ChildrenParseResult OnChildParse(Transform child, int index)
    {
        switch (child.name)
        {
            case "FaceContainer":
                faceList = ClipUI.AddComponent<IndexImageListUI>(child);
                return ChildrenParseResult.CONTINUE;
            case "DayLabel":
                dayLabel = ClipUI.AddComponent<LabelUI>(child);
                return ChildrenParseResult.CONTINUE;
        }
        return base.OnChildParse(child, index);
    }
    #endregion OVERRIDE_METHODS

    #region EVENTS
    #endregion EVENTS

    #region METHODS
    public void UpdateStatus(float value)
    {
        // Buckets of 15: up to 15 gives 7, each further 15 lowers the index by one, and above 90
        // gives 1; e.g. 50 falls in (45, 60] and gives 4, while exactly 90 gives 2.
        int faceIndex = 7;
        if (value <= 15f) faceIndex = 7;
        else if (value > 15f && value <= 30f) faceIndex = 6;
        else if (value > 30f && value <= 45f) faceIndex = 5;
        else if (value > 45f && value <= 60f) faceIndex = 4;
        else if (value > 60f && value <= 75f) faceIndex = 3;
        else if (value > 75f && value <= 90f) faceIndex = 2;
        else if (value > 90f) faceIndex = 1;

        faceList.Show(faceIndex);
        // The label key shares the face index, so keys are needed for indices 1 to 7.
        dayLabel.labelText = Locale.GetProperty("day_result_label_" + faceIndex);
    }

    #endregion METHODS

    #region GETTERS_SETTERS
    #endregion GETTERS_SETTERS
}
