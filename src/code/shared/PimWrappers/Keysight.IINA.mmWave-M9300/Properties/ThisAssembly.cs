/*
 * Holds compile-time constants that record the source-control state of the build: commit id,
 * branch, tags and version parts, all as strings except IsDirty.
 */
using System;

class ThisAssembly {
    public class Git {
        /// <summary>
        /// The same dirty flag appears twice, once as a bool and once as text.
        /// </summary>
        public const System.Boolean IsDirty = false;
        public const System.String IsDirtyString = @"false";
        public const System.String Branch = @"remotes/boltsource/release/rel2a";
        public const System.String Commit = @"ffe01984";
        public const System.String Sha = @"ffe019841cca0dd1d38bde3db653b461e7c2264b";
        public const System.String Commits = @"68";
        public const System.String Tag = @"v3.3.0-68-gffe01984";
        public const System.String BaseTag = @"v3.3.0";

        public class BaseVersion {
            public const System.String Major = @"3";
            public const System.String Minor = @"3";
            public const System.String Patch = @"0";
        }

        public class SemVer {
            public const System.String Major = @"3";
            public const System.String Minor = @"3";
            /// <summary>
            /// Patch 68 matches Commits, added on top of BaseVersion's patch 0 from BaseTag.
            /// </summary>
            public const System.String Patch = @"68";
            public const System.String Label = @"";
            public const System.String DashLabel = @"";
            public const System.String Source = @"Tag";
        }
    }
}
