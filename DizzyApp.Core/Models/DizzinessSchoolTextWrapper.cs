namespace DizzyApp.Core.Models
{
    /// <summary>
    /// One dizziness school lesson; Path is "{week number}/{index}", relative to
    /// /participant/dizzinessschool/.
    /// </summary>
    public class DizzinessSchoolTextWrapper
    {
        public string Header { get; set; }
        public string Content { get; set; }
        public string Path { get; set; }
    }
}
