using System;
using DizzyApp.Core.Enumerations;
using DizzyApp.Core.Models;
using DizzyApp.Translations.Resources;

namespace DizzyApp.Core.Extensions
{
    /// <summary>
    /// Translated texts of enum values, kept in the translations as "{type name}_{value name}".
    /// </summary>
    public static class EnumDisplayNameExtension
    {
        public static string GetTranslatedName(this Enum value) =>
            Translation.ResourceManager.GetString($"{value.GetType().Name}_{value}");

        /// <summary>
        /// The exercise's instructions as HTML.
        /// </summary>
        public static string GetDescriptionWithoutList(DizzinessTestExercisesType exercise) =>
            Translation.ResourceManager.GetString($"{nameof(DizzinessTestExercisesType)}_{exercise}_Description");

        /// <summary>
        /// The file name of the exercise's video under Videos/.
        /// </summary>
        public static string GetVideoByExerciseType(DizzinessTestExercisesType exercise) => $"{exercise}.mp4";

        public static string GetWeeklyTaskHeader(this StudyParticipantWeeklyTask task) =>
            task.WeeklyTaskStepTypeId.GetTranslatedName();

        /// <summary>
        /// Null or unparsable text gives the default value.
        /// </summary>
        public static int ToIntWithDefaultValue(this string text, int defaultValue) =>
            int.TryParse(text, out var number) ? number : defaultValue;
    }
}
