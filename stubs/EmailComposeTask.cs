// Stand-in for the phone's mail composer: Show prints the mail it would compose to standard output.
using System;

namespace Microsoft.Phone.Tasks
{
    public class EmailComposeTask
    {
        public string To { get; set; }
        public string Subject { get; set; }

        public void Show()
        {
            Console.WriteLine("To: " + To);
            Console.WriteLine("Subject: " + Subject);
        }
    }
}
