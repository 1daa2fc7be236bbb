/*
 * Bundles the teacher-facing texts of a book section as ContentText properties in three groups:
 * lesson texts, area texts and special-edition texts. Overloaded constructors take 3, 5, 9 or 12
 * texts and set only those, so properties they skip stay null. Only the parameterless constructor
 * gives every property an empty ContentText, so code reading an object built another way must
 * allow for null.
 */
namespace LorraRio.Books.BookModels
{
	public class TeacherContent
	{
		/// <summary>
		/// Sets the three lesson-stage texts; Standards, Concepts and the seven later properties
		/// stay null.
		/// </summary>
		public TeacherContent(ContentText initial,
							  ContentText develop,
							  ContentText final)
		{
			InitialText=initial;
			DevelopText=develop;
			FinalText=final;
			}
		/// <summary>
		/// Adds standards and concepts; the area and special-edition properties stay null.
		/// </summary>
		public TeacherContent(ContentText standards,
							  ContentText concepts,
							  ContentText initial,
							  ContentText develop,
							  ContentText final)
		{
			Standards=standards;
			Concepts=concepts;
			InitialText=initial;
			DevelopText=develop;
			FinalText=final;
		}

		/// <summary>
		/// Covers lesson and area texts; SectionResources, DiversityAttention and HistoryAnswers
		/// stay null.
		/// </summary>
		public TeacherContent(ContentText standards,
							  ContentText concepts,
							  ContentText initial,
							  ContentText develop,
							  ContentText final,
							  ContentText objetivos,
							  ContentText destrezas,
							  ContentText infoDocente,
							  ContentText errores)
		{
			Standards = standards;
			Concepts = concepts;
			InitialText = initial;
			DevelopText = develop;
			FinalText = final;
			ObjectivesText = objetivos;
			ThinkingSkills = destrezas;
			TeacherInformation = infoDocente;
			CommonErrors = errores;
		}

        /// <summary>
        /// Sets all twelve properties in argument order, with the last three going to
        /// SectionResources, DiversityAttention and HistoryAnswers.
        /// </summary>
        public TeacherContent(ContentText standards,
                              ContentText concepts,
                              ContentText initial,
                              ContentText develop,
                              ContentText final,
                              ContentText objetivos,
                              ContentText destrezas,
                              ContentText infoDocente,
                              ContentText errores,
                              ContentText resources,
                              ContentText diversidad,
                              ContentText contestaciones)
        {
            Standards = standards;
            Concepts = concepts;
            InitialText = initial;
            DevelopText = develop;
            FinalText = final;
            ObjectivesText = objetivos;
            ThinkingSkills = destrezas;
            TeacherInformation = infoDocente;
            CommonErrors = errores;
            SectionResources = resources;
            DiversityAttention = diversidad;
            HistoryAnswers = contestaciones;
        }

        /// <summary>
        /// Gives each of the twelve properties its own new ContentText, so none is null and no two
        /// share an instance.
        /// </summary>
        public TeacherContent()
        {
            Standards = new ContentText();
            Concepts = new ContentText();
            InitialText = new ContentText();
            DevelopText = new ContentText();
            FinalText = new ContentText();
            ObjectivesText = new ContentText();
            ThinkingSkills = new ContentText();
            TeacherInformation = new ContentText();
            CommonErrors = new ContentText();
            SectionResources = new ContentText();
            DiversityAttention = new ContentText();
            HistoryAnswers = new ContentText();
        }
		 
        
        
        //lecciones
        public ContentText Standards { get; set; }
        public ContentText Concepts { get; set; }
        public ContentText InitialText { get; set; }
        public ContentText DevelopText { get; set; }
        public ContentText FinalText { get; set; }

        //areas
        public ContentText ObjectivesText { get; set; }
        /// <summary>
        /// Area texts, set only by the 9- and 12-argument constructors or the parameterless one.
        /// </summary>
        public ContentText ThinkingSkills { get; set; }
        public ContentText TeacherInformation { get; set; }
        public ContentText CommonErrors { get; set; }

        //edición especial
        public ContentText SectionResources { get; set; }
        /// <summary>
        /// Special-edition texts, set only by the 12-argument constructor or the parameterless one.
        /// </summary>
        public ContentText DiversityAttention { get; set; }
        public ContentText HistoryAnswers { get; set; }
}
}
