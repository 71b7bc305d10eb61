using System.Web.UI;

namespace Sex
{
    public partial class Sex : Page
    {
    }
}
