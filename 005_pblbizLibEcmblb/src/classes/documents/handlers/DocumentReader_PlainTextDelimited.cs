using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using raldelio.data.objects;
using raldelio.data.strings;
using raldelio.data.repository;
using raldelio.system.tracking;

using pbl_bizLibEcm_blb.informationKinds.templates;

#region public class DocumentReader_PlainTextDelimited

namespace pbl_bizLibEcm_blb.classes.documents
{
	namespace handlers
	{
		/// <summary>
		/// <para>(en) ECM document reader wrapper for plain text delimited file document.</para> 	
		/// <para>(ja) プレーンテキスト区切り文字ファイルのECMドキュメントを読み込む機能をラップする</para>  	
		/// </summary>
		public class DocumentReader_PlainTextDelimited : DbDataReader
		{
      #region members (private)

      private string myTimeLastAccessStamp = DateTime.Now.ToString(); //(en) Stamp Of Last Access. (ja) 最後にアクセスした時刻を示す文字列を格納。
      private StreamReader myStreamReader = null; //(en) Stream Reader. (ja) テキスト読み取り用クラスストリーム。
      private DocumentTemplate_TextTable myFileTemplate = new DocumentTemplate_TextTable(); //(en) Table information. (ja) テーブル情報。
      private string myDocumentFilePath = "";
      private string myDocumentFileTemplateVariantID = "*";
      private string myDelimiterField = "tab";
      private string myDelimiterText = "\"";
      private string myEncodingName = "UTF8";
      private Encoding myEncoding = System.Text.Encoding.Default;
      private bool isSizeFixed = false;
      private bool doesHaveHeader = false;
      private int myRowIndexMax = -1; //(en) Max. number of rows. Give a negative value if there is no limit. (ja) 読み込む最大行数。制限がないのなら負の数値。
      private int myRowAffected = -1; //(en) Row affected.
      private int myRowIndexNow = 0; //(en) Row index now.
      private List<string> myTempRowValues = new List<string>();
      #endregion members (private)



      #region constructor(s) (public)

      /// <summary>
      /// <para>(en) Constructor.</para> 	
      /// <para>(ja) コンストラクタ。</para> 
      /// </summary>
      public DocumentReader_PlainTextDelimited( RepositoryFile aRepositoryFile , ref TaskLog aTaskLog , int aRowIndexMax = -1 )
			{
        //(en) If the log instance did not exist, create a new log instance.
        if ( aTaskLog == null )
        {
          // A new log is assigned to the caller's variable through ref, so exceptions logged here
          // still reach the caller.
          aTaskLog = new TaskLog();
        }

        //(en) Update the specified max number of rows.
        myRowIndexMax = aRowIndexMax;

        //(en) If there is not a repository file object, do nothing.
        if ( aRepositoryFile == null ) { return; }

        //(en) If the information carrier of the repository file object does not exist, do nothing.
        if ( aRepositoryFile.Configuration == null ) { return; }

        //(en) If the format unique name is not case of the class, do nothing.
        if ( aRepositoryFile.Configuration.InformationFormatUniqueName.ToLower() != ( "ecm_standard$texttable$file_plaintextdelimited" ) ) { return; }

        //(en) Read the settings and so on.
        if ( aRepositoryFile.Configuration.SettingsDefinitionObject != null
          && aRepositoryFile.Configuration.SettingsDefinitionObject is pbl_bizLibEcm_blb.informationKinds.settings.SettingsDefinition_File_PlainTextDelimited
        )
        {
          //(en) Settings
          myDelimiterField = ((pbl_bizLibEcm_blb.informationKinds.settings.SettingsDefinition_File_PlainTextDelimited)aRepositoryFile.Configuration.SettingsDefinitionObject).GetSettingString("fieldDelimiter");
          myDelimiterText = ((pbl_bizLibEcm_blb.informationKinds.settings.SettingsDefinition_File_PlainTextDelimited)aRepositoryFile.Configuration.SettingsDefinitionObject).GetSettingString("textDelimiter");
          myEncodingName = ((pbl_bizLibEcm_blb.informationKinds.settings.SettingsDefinition_File_PlainTextDelimited)aRepositoryFile.Configuration.SettingsDefinitionObject).GetSettingString("encoding");
          isSizeFixed = ((pbl_bizLibEcm_blb.informationKinds.settings.SettingsDefinition_File_PlainTextDelimited)aRepositoryFile.Configuration.SettingsDefinitionObject).GetSettingString("isSizeFixed").ToLower().Equals("true");
          doesHaveHeader = ((pbl_bizLibEcm_blb.informationKinds.settings.SettingsDefinition_File_PlainTextDelimited)aRepositoryFile.Configuration.SettingsDefinitionObject).GetSettingString("hasHeader").ToLower().Equals("true");

          //(en) Template Information
          myDocumentFileTemplateVariantID = ((pbl_bizLibEcm_blb.informationKinds.settings.SettingsDefinition_File_PlainTextDelimited)aRepositoryFile.Configuration.SettingsDefinitionObject).GetSettingString("templateVariantId");
        }

        //(en) setup the description "tab".
        myDelimiterField = (( myDelimiterField != null && myDelimiterField.ToLower() == ( "tab" ) ) ? "\t" : myDelimiterField );

        //(en) Determlne Encode Type.
        myEncoding = EncodingHandler.GetEncoding( myEncodingName );

        //(en) Create a table information from the specified repository file.
        myFileTemplate = createFileTemplate( aRepositoryFile , ref aTaskLog );

        //(en) Get the path of the file. If there is no problem, create a stream reader.
        myStreamReader = null;
        // A failure to open the file is logged as fatal instead of thrown, so the reader exists
        // but returns no rows.
        try
        {
          myDocumentFilePath = aRepositoryFile.Path;
          myStreamReader = new StreamReader( myDocumentFilePath , myEncoding );
        }
        catch ( Exception e )
        {
          aTaskLog.AddTaskException( e , TaskResult.TaskResultCriticality.FatalError , "" );
        }
        finally
        {
        }
        return;
			}
      #endregion constructor(s) (public)



      #region PropertyNOverrider - DbDataReader

      /// <summary>
      /// <para>(en) Get the depth of nesting of the current row. Always 0.</para> 	
      /// </summary>
      public override int Depth
      {
        get { return 0; }
      }

      /// <summary>
      /// <para>(en) Get the number of columns in the template.</para> 	
      /// </summary>
      public override int FieldCount
      {
        get { return ( myFileTemplate != null ) ? myFileTemplate.Detail.Attributes.Count : 0; }
      }

      /// <summary>
      /// <para>(en) Get whether the document has one or more rows.</para> 	
      /// </summary>
      public override bool HasRows
      {
        // The count is worked out on the first call only and then cached in myRowAffected.
        get { if ( myRowAffected == -1 ) { myRowAffected = RecordsAffected; } return myRowAffected > 0; }
      }

      /// <summary>
      /// <para>(en) Get whether the end of the stream has been reached.</para> 	
      /// </summary>
      public override bool IsClosed
      {
        // This reports true once all lines have been read or the reader is closed. It is false
        // when no stream was opened.
        get { return ( myStreamReader != null ) ? ( !myStreamReader.BaseStream.CanRead || myStreamReader.EndOfStream ) : false; }
      }

      /// <summary>
      /// <para> (en) Get number of rows that the query has affected.</para> 	
      /// <para> (ja) クエリーが勘定した行数。</para>
      /// </summary>
      public override int RecordsAffected
      {
        get
        {
          //(en) If a max number of rows was given, use it as the number of affected rows.
          if ( myRowIndexMax != -1 )
          {
            // A given limit is returned as the count even when the file has fewer lines. Any
            // negative limit other than -1 falls through to counting.
            myRowAffected = myRowIndexMax;
          }
          else
          {

            //(en) Read the file from the first to the last.
            myRowAffected = 0;
            try
            {
              //(en) Does the file exist.
              if ( !String.IsNullOrEmpty( myDocumentFilePath ) && File.Exists( myDocumentFilePath ) )
              {
                // A separate reader counts lines from the start, so the position of the main
                // reader is unchanged. Every call without a limit reads the whole file again.
                using ( var aStreamReader = new StreamReader( myDocumentFilePath , myEncoding ) )
                {
                  // Blank lines are counted too, unlike the header search in createFileTemplate.
                  while ( aStreamReader.ReadLine() != null )
                  {
                    myRowAffected++;
                  }
                  //(en) If there is a haader, subtract 1 from the total.
                  if ( doesHaveHeader )
                  {
                    // A file holding only a header gives 0. An empty file with a header setting
                    // gives -1.
                    myRowAffected--;
                  }
                }
              }
            }
            catch
            {
              // Any read failure reports zero rows.
              myRowAffected = 0;
            }
          }
          return myRowAffected;
        }
      }
      #endregion PropertyNOverrider - DbDataReader



      #region method
      /// <summary>
      /// <para>(en) Make a field value without delimiter 'text'.</para> 	
      /// <para>(ja) 'text'デリミタの除去をして値を作成する。</para> 
      /// </summary>
      /// <param name="aThisStringSource">(en) A field value that may be enclosed by the text delimiter.</param>
      /// <returns>(en) A generated field value.</returns>
      private string makeFieldValueWithoutDelimiterText( string aThisStringSource )
			{
        //(en) If the specified string was null, do nothing and return an empty string.
        if ( aThisStringSource == null ) { return ""; }

        //(en) If the both field of the specified string are the same as the field of the delimiter, remove. If not retrun the original value.
        if ( aThisStringSource.StartsWith( myDelimiterText ) & aThisStringSource.EndsWith( myDelimiterText ) )
        {
          // Strips one leading and one trailing character and turns each doubled text delimiter
          // into a single one. With a double quote, the field "a""b" (quotes included) becomes
          // a"b. The value is returned unchanged unless both ends match.
          aThisStringSource = aThisStringSource.Substring( 1 , aThisStringSource.Length - 2 ).Replace( myDelimiterText + myDelimiterText , myDelimiterText );
        }

        //(en) Return the value.
        return aThisStringSource;
      }

      /// <summary>
      /// <para>(en) Split the specified string to a string list by delimiter strings.</para> 	
      /// <para>(ja) 指定した文字列を、デリミタ文字列で分割して、文字列リストとして返す。</para>  
      /// </summary>
      /// <param name="aThisStringSource">(en) A string that contains lines in the table in text delimited format.</param>
      /// <returns>(en) Split string array.</returns>
      private List<string> splitStringWithDelimiter( string aThisStringSource )
      {
        var aReturnList = new List<string>();
        if ( aThisStringSource != null )
        {
          try
          {
            // With an empty field delimiter, nothing is split and the list stays empty.
            if ( myDelimiterField.Length > 0 )
            {
              //(en) Return a splited text.
              if ( String.IsNullOrEmpty( myDelimiterText ) )
              {
                // Without a text delimiter, only the first character of the field delimiter is
                // used, and no quoting is recognised. "a,b,,c" with a comma gives four fields, one
                // of them empty.
                aReturnList = aThisStringSource.Split( myDelimiterField[ 0 ] ).ToList<string>();
              }
              //(en) Spilit for every delimiter charactor with escaping text.
              else
              {
                // i is the scan position and j is where the current field starts. Fields are cut
                // from j, so the text between quotes stays part of the field until
                // makeFieldValueWithoutDelimiterText strips it.
                var i = 0;
                var j = 0;
                while ( i < aThisStringSource.Length )
                {
                  //(en) Get each index of delimiter.
                  int anIndexOfDelimiterField = aThisStringSource.IndexOf( myDelimiterField , i );
                  int anIndexOfDelimiterText = aThisStringSource.IndexOf( myDelimiterText , i );

                  //(en) Case of 1: No delimiter found, then add a value with the whole text.
                  if ( anIndexOfDelimiterField == -1 )
                  {
                    // No field delimiter lies ahead, so the rest of the line from j is the last
                    // field.
                    aReturnList.Add( makeFieldValueWithoutDelimiterText( aThisStringSource.Substring( j , aThisStringSource.Length - j ) ) );
                    i = aThisStringSource.Length;
                  }
                  //(en) Case of 2.1: Delimiter row first then add a value with the substrung text.
                  else if ( anIndexOfDelimiterText == -1 | ( anIndexOfDelimiterText > anIndexOfDelimiterField ) )
                  {
                    aReturnList.Add( makeFieldValueWithoutDelimiterText( aThisStringSource.Substring( j , anIndexOfDelimiterField - j ) ) );
                    i = j = anIndexOfDelimiterField + 1;
                  }
                  //(en) Case of 2.2: Text delimiter row first then find the next.
                  else if ( anIndexOfDelimiterText < anIndexOfDelimiterField )
                  {
                    i = StringHelper.GetIndexOfNextString( aThisStringSource , myDelimiterText , i + 1 ) + 1;
                    // If the resume point runs to or past the end of the line, the remainder from
                    // j is added as the last field and the loop ends.
                    if ( i >= aThisStringSource.Length )
                    {
                      aReturnList.Add( makeFieldValueWithoutDelimiterText( aThisStringSource.Substring( j , aThisStringSource.Length - j ) ) );
                    }
                  }
                  else
                  {
                    // Both indexes are equal only when the field and text delimiters start at the
                    // same position, which needs identical leading characters. Stepping one
                    // character keeps the loop moving.
                    i++;
                  }
                }
                // A line that ends with the field delimiter ends with an empty field.
                if ( j > 0 && j == aThisStringSource.Length ) { aReturnList.Add( "" ); }
              }
            }
          }
          catch
          {
          }
        }
        return aReturnList;
      }
      /// <summary>
      /// <para>(en) Creates a table templete from the specified repository file.</para>
      /// <para>(ja) 指定したリポジトリファイルから、テーブルテンプレートを作る。</para>
      /// </summary>
      /// <param name="aRepositoryFile">(en) Repository file to read.</param>
      /// <param name="aTaskLog">(en) Tasklog instance.</param>
      /// <returns>(en) DocumentTemplet_TextTable instance.</returns>
      private DocumentTemplate_TextTable createFileTemplate( RepositoryFile aRepositoryFile , ref TaskLog aTaskLog )
      {
        var aFileTemplate = new DocumentTemplate_TextTable();

        //(en) If the log does not exist, create a new log instance.
        if ( aTaskLog == null ) { aTaskLog = new TaskLog(); }

        //(en) If the is no file return the default template.
        if ( aRepositoryFile != null )
        {

          //(en) Read a line of the file as header.
          var aListHeader = new List<string>();
          StreamReader aStreamReader = null;
          try
          {
            aStreamReader = new StreamReader( aRepositoryFile.Path , myEncoding );
            var aTempLine = "";
            while ( ( aTempLine = aStreamReader.ReadLine() ) == "" ) ;
            // A null line (an empty file, or only blank lines) yields an empty list and therefore
            // a template with no columns.
            aListHeader = splitStringWithDelimiter( aTempLine );
          }
          catch ( Exception e )
          {
            aTaskLog.AddTaskException( e , TaskResult.TaskResultCriticality.FatalError , "" );
          }
          finally
          {
            if ( aStreamReader != null ) { aStreamReader.Close(); }
          }

          //(en) Get the table template definition, if any.
          DocumentTemplate_TextTable aTempDefinitionTableForInput = null;
          // This reads Configuration without a null check, unlike the constructor, so it relies on
          // the constructor having returned already when Configuration is null.
          if ( aRepositoryFile.Configuration.TemplateDefinitionObject != null
            && aRepositoryFile.Configuration.TemplateDefinitionObject is DocumentTemplate_TextTable
          )
          {
            aTempDefinitionTableForInput = (DocumentTemplate_TextTable)aRepositoryFile.Configuration.TemplateDefinitionObject;
          }
          //(en) Add columns named by the header.
          var aColumnIndex = 0;
          if ( doesHaveHeader )
          {
            foreach ( string aColumnName in aListHeader )
            {
              // Attribute indexes start at 1: the first column gets Index 1, while this[int] and
              // GetValues address row values from 0.
              aColumnIndex++;
              ObjectAttribute aStructureColumn = new ObjectAttribute( aColumnName , default( ObjectAttributeValueType ) );
              aStructureColumn.Index = aColumnIndex;
              if ( aTempDefinitionTableForInput != null )
              {
                // With a header, the template column is matched by its label for
                // myDocumentFileTemplateVariantID. Unmatched columns keep the default value type.
                var aTempColumnDefinitionForInput = aTempDefinitionTableForInput.GetDataFieldWithLabel( myDocumentFileTemplateVariantID , aColumnName );
                if ( aTempColumnDefinitionForInput != null )
                {
                  aStructureColumn.ValueType = aTempColumnDefinitionForInput.ValueType;
                  aStructureColumn.ValueContraintStatement = new ObjectAttributeValueConstraintStatement()
                  {
                    Size = aTempColumnDefinitionForInput.ValueContraintStatement == null ? -1 : aTempColumnDefinitionForInput.ValueContraintStatement.Size
                  };

                }
              }
              aFileTemplate.Detail.Attributes.Add( aStructureColumn );
            }
          }
          //(en) Without a header, name the columns by their index.
          else
          {

            for ( var i = 0 ; i < aListHeader.Count ; i++ )
            {
              aColumnIndex++;
              // Without a header, columns are named Column0, Column1 and so on from their 0-based
              // position, unless the template gives a title at that position.
              ObjectAttribute aStructureColumn = new ObjectAttribute( "Column" + i , default( ObjectAttributeValueType ) );

              aStructureColumn.Index = aColumnIndex;
              if ( aTempDefinitionTableForInput != null )
              {
                // Here the template column is matched by its 1-based index, not by its label.
                var aTempColumnDefinitionForInput = aTempDefinitionTableForInput.GetDataFieldWithIndex( i + 1 );
                if ( aTempColumnDefinitionForInput != null )
                {
                  if ( aTempColumnDefinitionForInput.Title != null ) { aStructureColumn.Name = aTempColumnDefinitionForInput.Title.GetLabel( myDocumentFileTemplateVariantID ); }
                  aStructureColumn.ValueType = aTempColumnDefinitionForInput.ValueType;
                  aStructureColumn.ValueContraintStatement = new ObjectAttributeValueConstraintStatement()
                  {
                    Size = aTempColumnDefinitionForInput.ValueContraintStatement == null ? -1 : aTempColumnDefinitionForInput.ValueContraintStatement.Size
                  };

                }
              }
              aFileTemplate.Detail.Attributes.Add( aStructureColumn );
            }
          }
        }
        return aFileTemplate;
      }
      #endregion method



      #region overrider of DbDataReader
      /// <summary>
      /// <para>(en) Closes the underlying stream reader.</para> 	
      /// <para>(ja) ストリームリーダーを閉じる。</para> 
      /// </summary>
      public override void Close()
      {
        if ( myStreamReader == null )
        {
          return;
        }
        else
        {
          // After Close, myStreamReader is not set to null; IsClosed then reports true.
          myStreamReader.Close();
        }
      }

      /// <summary>
      /// <para>(en) Advence to the next result set.</para> 	
      /// <para>(ja) データを次のデータセットへ送る。</para>  
      /// </summary>
      /// <returns>(en) True, if the next data is existed and other completion happens.</returns>
      public override bool NextResult()
      {
        if ( myStreamReader == null )
        {
          return false;
        }
        else if ( myStreamReader.EndOfStream )
        {
          return false;
        }
        else
        {
          // Each call drops one line of the single text stream. It is not a separate result set.
          myStreamReader.ReadLine();
          return true;
        }
      }


      /// <summary>
      /// <para>(en) Advence to the next record.</para> 	
      /// <para>(ja) データを次のデータセットへ送る。</para> 
      /// </summary>
      /// <returns>(en) True, if the next data is existed and other completion happens.</returns>
      public override bool Read()
      {
        if ( myStreamReader == null )
        {
          return false;
        }
        else if ( myRowIndexNow == 0 & doesHaveHeader & !myStreamReader.EndOfStream )
        {
          myStreamReader.ReadLine();
        }

        // Reading stops at the end of the stream or when the limit is reached. A limit of 0
        // returns no rows, and a negative limit means no limit.
        if ( myStreamReader.EndOfStream | ( myRowIndexMax > -1 & !( myRowIndexNow < myRowIndexMax ) ) ) { return false; }

        var aValueTemp = myStreamReader.ReadLine();
        // Each data row replaces the values of the previous one. Rows shorter than the template
        // leave the missing ordinals null.
        myTempRowValues = splitStringWithDelimiter( aValueTemp );
        myRowIndexNow++;

        return true;
      }

      /// <summary>
      /// <para>(en) Return the boolean value of the field in specifid index.</para>
      /// <para>(ja) 指定したインデックスに存在する値をブール型に変換した値として返す。</para> 
      /// </summary>
      /// <param name="aOrdinal">(en) Index.</param>
      /// <returns>(en) Boolean value of the field in specifid index.</returns>
      public override bool GetBoolean( int aOrdinal )
      {
        // Row values are held as strings, so this returns false for any field filled by Read. The
        // other typed getters below return their defaults in the same way.
        return this[ aOrdinal ] is bool ? (bool)this[ aOrdinal ] : false;
      }

      /// <summary>
      /// <para>(en) Return the byte value of the field in specifid index.</para>
      /// <para>(ja) 指定したインデックスに存在する値をバイト型に変換した値として返す。</para>  
      /// </summary>
      /// <param name="aOrdinal">(en) Index.</param>
      /// <returns>(en) Byte value of the field in specifid index.</returns>
      public override byte GetByte( int aOrdinal )
      {
        return this[ aOrdinal ] is byte ? (byte)this[ aOrdinal ] : (byte)0;
      }

      /// <summary>
      /// <para>(en) Return the char value of the field in specifid index.</para> 	
      /// </summary>
      /// <param name="aOrdinal">(en) Index.</param>
      /// <returns>(en) Char value of the field in specifid index.</returns>
      public override char GetChar( int aOrdinal )
      {
        return this[ aOrdinal ] is char ? (char)this[ aOrdinal ] : (char)0;
      }

      /// <summary>
      /// <para>(en) Return the date time value of the field in specifid index.</para> 	
      /// </summary>
      /// <param name="aOrdinal">(en) Index.</param>
      /// <returns>(en) Date time value of the field in specifid index.</returns>
      public override DateTime GetDateTime( int aOrdinal )
      {
        return this[ aOrdinal ] is DateTime ? (DateTime)this[ aOrdinal ] : new DateTime();
      }

      /// <summary>
      /// <para>(en) Return the decimal value of the field in specifid index.</para> 	
      /// </summary>
      /// <param name="aOrdinal">(en) Index.</param>
      /// <returns>(en) Decimal value of the field in specifid index.</returns>
      public override decimal GetDecimal( int aOrdinal )
      {
        return this[ aOrdinal ] is decimal ? (decimal)this[ aOrdinal ] : 0;
      }

      /// <summary>
      /// <para>(en) Return the double value of the field in specifid index.</para> 	
      /// </summary>
      /// <param name="aOrdinal">(en) Index.</param>
      /// <returns>(en) Double value of the field in specifid index.</returns>
      public override double GetDouble( int aOrdinal )
      {
        return this[ aOrdinal ] is double ? (double)this[ aOrdinal ] : 0;
      }

      /// <summary>
      /// <para>(en) Return the float value of the field in specifid index.</para> 	
      /// </summary>
      /// <param name="aOrdinal">(en) Index.</param>
      /// <returns>(en) Float value of the field in specifid index.</returns>
      public override float GetFloat( int aOrdinal )
      {
        return this[ aOrdinal ] is float ? (float)this[ aOrdinal ] : 0;
      }

      /// <summary>
      /// <para>(en) Return the 16 bit integer value of the field in specifid index.</para> 	
      /// </summary>
      /// <param name="aOrdinal">(en) Index.</param>
      /// <returns>(en) 16 bit integer value of the field in specifid index.</returns>
      public override Int16 GetInt16( int aOrdinal )
      {
        return this[ aOrdinal ] is Int16 ? (Int16)this[ aOrdinal ] : (Int16)0;
      }

      /// <summary>
      /// <para>(en) Return the 32 bit integer value of the field in specifid index.</para> 	
      /// </summary>
      /// <param name="aOrdinal">(en) Index.</param>
      /// <returns>(en) 32 bit integer value of the field in specifid index.</returns>
      public override Int32 GetInt32( int aOrdinal )
      {
        return this[ aOrdinal ] is Int32 ? (Int32)this[ aOrdinal ] : 0;
      }

      /// <summary>
      /// <para>(en) Return the 64 bit integer value of the field in specifid index.</para> 	
      /// </summary>
      /// <param name="aOrdinal">(en) Index.</param>
      /// <returns>(en) 64 bit integer value of the field in specifid index.</returns>
      public override Int64 GetInt64( int aOrdinal )
      {
        return this[ aOrdinal ] is Int64 ? (Int64)this[ aOrdinal ] : 0;
      }

      /// <summary>
      /// <para>(en) Return the string value of the field in specifid index.</para> 	
      /// </summary>
      /// <param name="aOrdinal">(en) Index.</param>
      /// <returns>(en) String value of the field in specifid index.</returns>
      public override string GetString( int aOrdinal )
      {
        // This is the getter that returns the text of a field as read.
        return this[ aOrdinal ] != null ? this[ aOrdinal ].ToString() : null;
      }

      /// <summary>
      /// <para>(en) Return the value of the field in specifid index.</para>
      /// <para>(ja) 指定したインデックスに存在する値を返す。</para> 
      /// </summary>
      /// <param name="aName">(en) Index.</param>
      /// <returns>(en) Value of the field in specifid index.</returns>
      public override object this[ string aName ]
      {
        get
        {
          var anAttribute = myFileTemplate != null ? myFileTemplate.GetDataFieldWithName( aName ) : null;
          // The 1-based attribute Index gives the position in the row value list, and a lookup
          // that finds nothing returns null.
          return ( ( anAttribute != null ) && ( anAttribute.Index >= 1 ) && ( anAttribute.Index <= myTempRowValues.Count ) ) ? myTempRowValues[ anAttribute.Index - 1 ] : null;
        }
      }

      /// <summary>
      /// <para>(en) Return the value of the field in specifid index.</para>
      /// <para>(ja) 指定したインデックスに存在する値を返す。</para> 
      /// </summary>
      /// <param name="aOrdinal">(en) Index.</param>
      /// <returns>(en) Value of the field in specifid index.</returns>
      public override object this[ int aOrdinal ]
      {
        get
        {
          // Out-of-range ordinals, including those beyond a short row, return null instead of
          // throwing.
          return ( myTempRowValues != null ) && ( aOrdinal >= 0 ) && ( aOrdinal < myTempRowValues.Count ) ? myTempRowValues[ aOrdinal ] : null;
        }
      }

      /// <summary>
      /// <para>(en) Return the value of the field in specifid index.</para>
      /// <para>(ja) 指定したインデックスに存在する値を返す。</para> 
      /// </summary>
      /// <param name="aOrdinal">(en) Index.</param>
      /// <returns>(en) Value of the field in specifid index.</returns>
      public override object GetValue( int aOrdinal )
      {
        return this[ aOrdinal ];
      }

      /// <summary>
      /// <para>(en) Decide the index of the field.</para>
      /// <para>(ja) 指定したインデックスのフィールドを決定する。</para>  
      /// </summary>
      /// <param name="aOrdinal">(en) Index.</param>
      /// <returns>(en) If the field is empty, return true. If not return false.</returns>
      public override bool IsDBNull( int aOrdinal )
      {
        var value = this[ aOrdinal ];
        // Only a missing field counts as null. An empty field between two delimiters is an empty
        // string.
        return value == null;
      }

      /// <summary>
      /// <para>(en) Get the whole row values in the file.</para> 	
      /// <para>(ja) ファイル内の行を取得する。</para> 
      /// </summary>
      /// <param name="someArrayObjects">(en) Array of objects to be filled.</param>
      /// <returns>(en) number of the row values.</returns>
      override public int GetValues( object[] someArrayObjects )
      {
        if ( myTempRowValues != null )
        {
          var p = 0;
          if ( someArrayObjects == null )
          {
            // This array is local to the method, so a caller passing null gets only the count
            // back.
            someArrayObjects = new object[ myTempRowValues.Count ];
          }
          foreach ( var aStringValue in myTempRowValues )
          {
            // Copying stops at the shorter of the row and the given array.
            if ( p >= someArrayObjects.Length ) { break; }
            someArrayObjects[ p ] = aStringValue;
            p++;
          }
          return p;
        }
        else
        {
          someArrayObjects = new object[ 0 ];
          return 0;
        }
      }

      /// <summary>
      /// <para>(en) Get the enumerator of the row valuse in the file.</para> 	
      /// <para>(ja) ファイル内の行のイテレータを取得する。</para> 
      /// </summary>
      /// <returns>(en) Row value enumerator.</returns>
      public override IEnumerator GetEnumerator()
      {
        if ( myTempRowValues != null )
        {
          return myTempRowValues.GetEnumerator();
        }
        // Before the first Read, this enumerates an empty list. It returns null only when the list
        // is null.
        return null;
      }

      /// <summary>
      /// <para>(en) Get the type of the index field.</para>
      /// <para>(ja) 指定したインデックスフィールドの型を表示する。</para>  
      /// </summary>
      /// <param name="aOrdinal">(en) Index.</param>
      /// <returns>(en) Type of the field.</returns>
      public override Type GetFieldType( int aOrdinal )
      {
        //(en) If there is no template object, return null.
        if ( myFileTemplate == null )
        {
          return null;
        }
        else
        {
          var item = myFileTemplate.GetDataFieldWithIndex( aOrdinal + 1 );

          //(en) If the item was found, return it, if not return null.
          if ( item != null )
          {
            // Every field is read as String, as GetSchemaTable types it.
            return typeof( String );
          }
          else
          {
            return null;
          }
        }
      }

      /// <summary>
      /// <para>(en) Give the data type name of the index field.</para>
      /// <para>(ja) 指定したインデックスフィールドの型名を表示する。</para>  
      /// </summary>
      /// <param name="aOrdinal">(en) Index.</param>
      /// <returns>(en) Type name of the field.</returns>
      public override string GetDataTypeName( int aOrdinal )
      {
        var aFieldType = GetFieldType( aOrdinal );
        return aFieldType != null ? aFieldType.ToString() : null;
      }

      /// <summary>
      /// <para>(en) Give the column name.</para> 	
      /// <para>(ja) 指定した列の名前を表示する。</para> 
      /// </summary>
      /// <param name="aOrdinal">(en) Column, field number.</param>
      /// <returns>(en) Column name.</returns>
      public override string GetName( int aOrdinal )
      {
        //(en) Get the only one column by the specified index.
        var anAttribute = myFileTemplate != null ? myFileTemplate.GetDataFieldWithIndex( aOrdinal + 1 ) : null;
        if ( anAttribute != null )
        {
          return anAttribute.Name;
        }
        return null;
      }

      /// <summary>
      /// <para>(en) Give the column number, index.</para>
      /// <para>(ja) 指定した列の列番号を表示する。</para>  
      /// </summary>
      /// <param name="aName">(en) Column name.</param>
      /// <returns>(en) Column number, index.</returns>
      public override int GetOrdinal( string aName )
      {
        var anAttribute = myFileTemplate != null ? myFileTemplate.GetDataFieldWithName( aName ) : null;
        if ( anAttribute != null )
        {
          // The 1-based attribute Index gives the 0-based ordinal; -1 when no column has that name.
          return anAttribute.Index - 1;
        }
        return -1;
      }

      /// <summary>
      /// <para>(en) Return the value of the field in specifid index as a GUID.</para> 	
      /// </summary>
      /// <param name="aOrdinal">(en) Index.</param>
      /// <returns>(en) GUID of the field, or an empty GUID.</returns>
      public override Guid GetGuid( int aOrdinal )
      {
        Guid aGuid;
        Guid.TryParse( this[ aOrdinal ] as string, out aGuid );
        return aGuid;
      }

      /// <summary>
      /// <para>(en) Get a table that has a string column for each column of the template.</para> 	
      /// </summary>
      /// <returns>(en) Schema table.</returns>
      public override System.Data.DataTable GetSchemaTable()
      {
        DataTable aSchamaDataTable = new DataTable();

        if ( myFileTemplate != null )
        {
          foreach ( var aColumn in myFileTemplate.Detail.Attributes )
          {
            // Every column is typed as String, matching the values that the split produces.
            aSchamaDataTable.Columns.Add( aColumn.Name , typeof( String ) );
          }
        }
        return aSchamaDataTable;
      }

      /// <summary>
      /// <para>(en) Get a schema table that starts with an index column.</para> 	
      /// </summary>
      /// <returns>(en) Schema table with an index column.</returns>
      public DataTable GetSchemaTableWithIndex()
      {
        DataTable aSchamaDataTable = new DataTable();

        if ( myFileTemplate != null )
        {
          // The "#INDEX" column comes first, so each template column sits one position later than
          // in GetSchemaTable.
          DataColumn anIndexColumn = aSchamaDataTable.Columns.Add( "#INDEX" , typeof( Int64 ) );
          foreach ( var aColumn in myFileTemplate.Detail.Attributes )
          {
            anIndexColumn = aSchamaDataTable.Columns.Add( aColumn.Name , typeof( String ) );
          }
        }
        return aSchamaDataTable;
      }

      /// <summary>
      /// <para>(en) Reading a stream of characters is not supported.</para> 	
      /// </summary>
      public override long GetChars( int aOrdinal , long aDataOffset , char[] someBufferChars , int aBufferOffset , int aLength )
      {
        throw new NotSupportedException();
      }

      /// <summary>
      /// <para>(en) Reading a stream of bytes is not supported.</para> 	
      /// </summary>
      public override long GetBytes( int aOrdinal , long aDataOffset , byte[] someBufferBytes , int aBufferOffset , int aLength )
      {
        throw new NotSupportedException();
      }
      #endregion overrider of DbDataReader
		}
	}
}
#endregion public class DocumentReader_PlainTextDelimited
