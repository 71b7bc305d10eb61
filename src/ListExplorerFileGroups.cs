namespace Sex
{
    public partial class Sex
    {
    }
}
