namespace ZenmeNix.DataBase.DTO
{
    /// <summary>
    /// Parâmetro nomeado de um comando SQL: nome e valor.
    /// </summary>
    public class ParamDTO
    {
        public string NomeParametro { get; set; }
        /// <summary>
        /// Typed as object: tests pass ints, the example passes strings.
        /// </summary>
        public object ValorParametro { get; set; }
    }
}
