using System;

namespace Shared
{
    /// <summary>The session of the logged-in user and the services the module reaches through it.</summary>
    public partial class Tools
    {
        public Tools()
        {
        }

        /// <summary>Connection string of the document database (shell's settings).</summary>
        public string ConnectionString { get; set; }

        /// <summary>Folder of the file vault (shell's settings).</summary>
        public string VaultPath { get; set; }

        public string ApplicationName { get; set; } = "Document";
        public string LoginName { get; set; }
        public string UserName { get; set; }
        public string sLogin_ID { get; set; }
    }
}
