using System.Collections.Generic;
using DizzyApp.Core.Enumerations;
using DizzyApp.Core.Models;
using DizzyApp.Translations.Resources;

namespace DizzyApp.Core.Extensions
{
    /// <summary>
    /// The texts of each training week, read from the translations by the week's name.
    /// </summary>
    public static class WeekEnumTexts
    {
        /// <summary>
        /// The week's lessons in order, as many as the translations hold for the week.
        /// </summary>
        public static List<DizzinessSchoolTextWrapper> GetDizzinessSchoolTexts(TrainingWeeks week)
        {
            var texts = new List<DizzinessSchoolTextWrapper>();
            string header;
            while ((header = Translation.ResourceManager.GetString($"DizzinessSchool_{week}_{texts.Count}_Header")) != null)
            {
                texts.Add(new DizzinessSchoolTextWrapper
                {
                    Header = header,
                    Content = Translation.ResourceManager.GetString($"DizzinessSchool_{week}_{texts.Count}_Content"),
                    Path = $"{(int) week}/{texts.Count}"
                });
            }

            return texts;
        }

        public static string WeekHeader(TrainingWeeks week) => string.Format(Translation.WeekHeader, (int) week);

        public static string GetWeeklyTaskSummary(TrainingWeeks week) =>
            Translation.ResourceManager.GetString($"WeeklyTaskSummary_{week}");

        public static string GetWeeklyTaskSubHeader(TrainingWeeks week) => Translation.WeeklyTaskSubHeader;
    }
}
