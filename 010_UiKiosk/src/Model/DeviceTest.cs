using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Service.Language;

namespace Ui.Kiosk
{
    /// <summary>
    /// Outcome of one test; StatusColors of DeviceTest is indexed by these values, so the order
    /// stays.
    /// </summary>
    public enum TestStatus
    {
        UNTESTED,
        PASSED,
        FAILED,
        IGNORE,
        OPTIONAL,
        INCOMPLETE,
        RUNNING
    }

    /// <summary>
    /// Marks the network tests row of the device test screen (its DeviceType).
    /// </summary>
    public class NetworkTest
    {
    }

    /// <summary>
    /// One check on a device; TestParameter is what a device event must report to pass it (a bill
    /// denomination, a sensor number, "OPENED"/"CLOSED").
    /// </summary>
    public class Test
    {
        public string Description { get; set; }
        public object TestParameter { get; set; }
        public TestStatus Status { get; set; }
        public string Result { get; set; }
        public bool Tested { get; set; }
        public TestStatus InitialStatus { get; }

        public Test(string description, object parameter, TestStatus status)
        {
            Description = description;
            TestParameter = parameter;
            Status = status;
            InitialStatus = status;
        }
    }

    /// <summary>
    /// A device row of the device test screen with its tests. The device's status follows its
    /// tests: failed when one failed, passed when all required ones passed.
    /// </summary>
    public class DeviceTest
    {
        private readonly ILanguageService languageService;

        public string DeviceName { get; set; }
        public Type DeviceType { get; set; }
        public TestStatus Status { get; set; }
        public bool Online { get; set; }
        public List<Test> Tests { get; set; }

        public string State => Online ? "ONLINE" : "NOT INSTALLED";

        public List<Brush> StatusColors { get; } = new List<Brush>
        {
            Brushes.Black, Brushes.Green, Brushes.Red, Brushes.Gray, Brushes.DarkOrange, Brushes.DarkOrange, Brushes.Blue
        };

        public Brush StatusColor => StatusColors[(int)Status];
        public Brush OnlineColor => Online ? Brushes.Green : Brushes.Gray;

        public DeviceTest(string name, ILanguageService languageService) : this(null, name, languageService)
        {
        }

        public DeviceTest(Type deviceType, string name, ILanguageService languageService)
        {
            DeviceType = deviceType;
            DeviceName = name;
            this.languageService = languageService;
            Tests = new List<Test>();
        }

        public void Reset()
        {
            Tests?.ForEach(x =>
            {
                x.Status = x.InitialStatus;
                x.Result = null;
                x.Tested = false;
            });
            if (Status != TestStatus.IGNORE)
            {
                Status = TestStatus.UNTESTED;
            }
        }

        public void UpdateTest(Test test, TestStatus status)
        {
            test.Status = status;
            test.Tested = true;
            if (Status == TestStatus.IGNORE)
            {
                return;
            }
            if (Tests.Any(x => x.Status == TestStatus.FAILED))
            {
                Status = TestStatus.FAILED;
            }
            else if (Tests.All(x => x.Status == TestStatus.PASSED || x.Status == TestStatus.OPTIONAL))
            {
                Status = TestStatus.PASSED;
            }
            else
            {
                Status = TestStatus.INCOMPLETE;
            }
        }

        public void UpdateTest(Test test, TestStatus status, bool online)
        {
            Online = online;
            UpdateTest(test, status);
        }
    }
}
