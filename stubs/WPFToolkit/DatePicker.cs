// Stand-in for the WPF Toolkit's DatePicker, which no registry here serves: WPF's own DatePicker
// does the work, with the same members and the same PART_Button in its template.
namespace Microsoft.Windows.Controls
{
    public class DatePicker : System.Windows.Controls.DatePicker
    {
    }
}
