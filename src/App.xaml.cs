using System.Windows;

namespace demo1
{
    /// <summary>
    /// App
    /// </summary>
    public partial class App : Application
    {
    }
}
