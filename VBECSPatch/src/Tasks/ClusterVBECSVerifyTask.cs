/*
 * Checks that a cluster group is online and that its resources are exactly the comma-separated
 * names in the services attribute, ignoring case. Otherwise it fails the build with a formatted
 * resource message.
 */
using System;
using System.Globalization;

using NAnt.Core;
using NAnt.Core.Types;
using NAnt.Core.Attributes;

using VBECSPatch.Tasks.Cluster;
using VBECSPatch.Utils;

namespace VBECSPatch.Tasks
{
    [TaskName("ClusterVBECSVerify")]
    public class ClusterVBECSVerifyTask : ClusterVBECSManagerTask
    {
        private string services_ = String.Empty;

        public ClusterVBECSVerifyTask()
        {
            keep_ref_ = true;
        }

        [TaskAttribute("services", Required = true), StringValidator(AllowEmpty = false)]
        public string ServicesColl
        {
            get { return services_; }
            set { services_ = value; }
        }

        protected override void do_execute_task(ClusterGroup group)
        {
            if (!group.IsOnline)
            {
                throw new BuildException(String.Format(CultureInfo.InvariantCulture, ResourcesUtils.GetString("Code_1022"), group.Name), Location);
            }

            // Split does not trim, so "A, B" yields " B" with a leading space, which matches no
            // resource unless a resource name has that space.
            string[] server_names = group.GetResources();
            string[] normal_names = services_.Split(',');

            // Counts are compared first; when they are equal, every listed name must then match
            // some resource.
            if (server_names.Length != normal_names.Length)
            {
                throw new BuildException(String.Format(
                    CultureInfo.InvariantCulture, 
                    ResourcesUtils.GetString("Code_1023"), 
                    group.Name,
                    server_names.Length), 
                    Location);
            }

            // Each name is searched for with a case-insensitive comparison, so services
            // "sqlserver,agent" passes against resources ["Agent","SQLServer"]. A match does not
            // use up a resource, so a repeated name still passes when the counts agree.
            foreach (string myname in normal_names)
            {
                bool is_exsit = false;
                foreach (string servername in server_names)
                {
                    if (String.Compare(myname, servername, true) == 0)
                    {
                        is_exsit = true;
                        break;
                    }
                }
                if (!is_exsit)
                {
                    throw new BuildException(String.Format(
                        CultureInfo.InvariantCulture,
                        ResourcesUtils.GetString("Code_1024"), 
                        group.Name, 
                        myname), 
                        Location);
                }
            }
        }

    }
}
