/*
 * Fetches a metadata record for each link in a document list through AlephMetadataRepository and
 * inserts it as XML into a Document table. Main builds a SQL Server connection string from a
 * settings file, then walks the list in order, opening the one shared connection around each
 * insert. The first failure stops the run and leaves earlier rows in place. Standard output gets a
 * status line, 1, 2 or 3, followed by the failure message when the run fails.
 */
namespace AlephHarvester
{
    using System;
    using System.Linq;
    using Solverel.Vivaldi.Library;
    using System.Xml.Linq;
    using System.IO;
    using System.Data.SqlClient;

    class Program
    {

        private const string path = @"docLists/aleph.txt";
        private const string settingsPath = @"settings/connection.txt";
        /// <summary>
        /// The four placeholders take, in order, the data source, catalog, user ID and password
        /// read from the settings file.
        /// </summary>
        private const string connStringFormat = @"Data Source={0};Initial Catalog={1};User ID={2};Password={3}";
        static void Main(string[] args)
        {

            // Expects exactly the Aleph URL and the base value; any other count falls through to
            // status 2.
            if (args.Count() == 2) {

                string alephUrl = args[0];
                string baseVal = args[1];
                // Declared outside the try blocks so the outer catch can append the link that was
                // being processed.
                string url = null;
                XElement mods = null;


                var harvester = new AlephMetadataRepository(alephUrl, baseVal);

                
                //load connection settings
                string strCon = null;
                try {

                    using (StreamReader sr = new StreamReader(settingsPath)) {
                        bool loaded = true;
                        string row = null;
                        // Lines starting with # are skipped; the first other line is the data
                        // source and the next three give catalog, user and password, in that
                        // order.
                        while (loaded) {
                            row = sr.ReadLine();
                            if (!row.StartsWith("#")) loaded = false;
                        }
                        string dataSource = row;
                        row = sr.ReadLine();
                        string initialCatalog = row;
                        row = sr.ReadLine();
                        string uid = row;
                        row = sr.ReadLine();
                        string pwd = row;

                        strCon = String.Format(connStringFormat, dataSource, initialCatalog, uid, pwd);
                    }

                }
                catch (Exception e)
                {
                    Console.Out.WriteLine("2");
                    Console.Out.WriteLine(e.Message);
                    return;
                }

                SqlConnection conn = new SqlConnection(strCon);

                //open docLists

                try
                {
                    using (StreamReader sr = new StreamReader(path))
                {
                    while (!sr.EndOfStream)
                    {

                        url = sr.ReadLine();
                        // GetModsRecord returns null when no record is found: a lookup failure,
                        // which stops the run with status 2 and the link.
                        mods = harvester.GetByUrl(new Uri(url));
                        if (mods == null) throw new Exception("No record found");
                            
                            try
                            {
                                //open database connection
                                conn.Open();
                                using (SqlCommand inserCommand = new SqlCommand(@"INSERT INTO [dbo].[Document]([protocol_id],[url],[xml])  VALUES(1,@url,@xml)", conn))
                                {
                                    inserCommand.Parameters.AddWithValue("@url", url);
                                    inserCommand.Parameters.AddWithValue("@xml", mods.ToString());
                                    inserCommand.ExecuteNonQuery();
                                }
                                conn.Close();
                            }
                            catch (Exception e) {
                                // Status 3 marks a database failure; a lookup or file failure
                                // outside this inner try reaches the outer catch as status 2.
                                Console.Out.WriteLine("3");
                                Console.Out.WriteLine(e.Message);
                                return;
                            }
                    }
                    }

                }
                catch (Exception e) {
                    Console.Out.WriteLine("2");
                    Console.Out.WriteLine(e.Message+" | "+url);
                    return;
                }

                // Reached only when every line was inserted, so an empty list also reports
                // success.
                Console.Out.WriteLine("1");
                return;

            }

            Console.Out.WriteLine("2");
            Console.Out.WriteLine("Wrong number of arguments");
        }
    }
}
