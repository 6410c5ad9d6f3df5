/*
 * Makes resource strings available to NAnt build scripts through the "resources" function set.
 * get-string returns a resource with NAnt property references expanded. resolve-resources and
 * check-resources scan text with a caller-supplied regular expression and look up each match's
 * "res" group through ResolveResource. ResolveResource logs the name and value and throws a
 * BuildException when a resource is missing or empty.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

using NAnt.Core;
using NAnt.Core.Attributes;
using NAnt.Core.Util;

namespace VBECSPatch.Functions
{
	/// <summary>
	/// Summary description for ResourcesFunctions.
	/// </summary>
    [FunctionSet("resources", "Resources")]
    public class ResourceFunctions : FunctionSetBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceFunctions"/> class.
        /// </summary>
        /// <param name="project">The current project.</param>
        /// <param name="properties">A collection of named properties.</param>
        public ResourceFunctions(Project project, PropertyDictionary properties): base(project, properties)
        {
        }

        [Function("get-string")]
        public  String GetString( string name )
        {
            return Project.Properties.ExpandProperties(ResourceUtils.GetString( name ), Location.UnknownLocation);
        }

        /// <summary>
        /// Plain lookup with no property expansion, used for the messages and values below.
        /// </summary>
        public static String GetStringS( string name )
        {
            return ResourceUtils.GetString( name );
        }

        [Function("resolve-resources")]
        public  String ResolveResources( string body  , string expr )
        {
            // Each match is replaced by its resource text, so the pattern must define a named
            // group "res" that holds the resource name.
            return Regex.Replace( body ,  expr , new MatchEvaluator( ResolveResource ) );
        }

        [Function("check-resources")]
        public  String CheckResources( string body  , string expr )
        {
            MatchCollection matches = Regex.Matches( body ,  expr );
            if( matches.Count > 0 )
            {
                // The results are discarded; the loop only makes an unresolved name throw, so "OK"
                // comes back only when every match resolves.
                foreach( Match match in matches )
                    ResolveResource( match );
            }
            
            return "OK";
        }

        public String ResolveResource( Match match )
        {
            String resource_name = match.Groups[ "res" ].Value;

            String res = GetStringS( resource_name );
            if( res == null || res == "" )    
            	throw new BuildException( String.Format( GetStringS("Code_1045") , resource_name ) );

	    Project.Log( Level.Info , GetStringS("Code_1046") , resource_name , res );

            return res;
        }
    }
}
