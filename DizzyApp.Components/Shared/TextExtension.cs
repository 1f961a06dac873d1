/*
 * Gives components the translated text of an enum value, looked up by its type and value name.
 */
using System;
using DizzyApp.Core.Extensions;

namespace DizzyApp.Components.Shared
{
    public static class TextExtension
    {
        public static string GetDisplayName(Enum value) => value.GetTranslatedName();
    }
}
