using System;
using System.Collections;

namespace Liss{
  public class SymbolTable{
    
    public int    local      =  -1;
    private int    stat_identation = 0;
	
    private String strSubstArgs = "||*SUBSTITUTE*||";
    private bool substituting = false; //substArg preenche as chamadas de uma função a si própria

    private ArrayList comments;

    public VM_Code genCode = new VM_Code();
    public ArrayList Table = new ArrayList();

    private string actualFun;

    private ArrayList argDeclarations;
    
    private bool caduceus;

    public SymbolTable(){
       comments = new ArrayList();
       actualFun = "";
       argDeclarations = new ArrayList();
    }

    public SymbolTable(Parser parser1, bool caduceus1){
       comments = new ArrayList();
       actualFun = "";
       argDeclarations = new ArrayList();
       parser = parser1;
       caduceus = caduceus1;
    }

    public string genCaduceusCom(){
      return PrintIdent()+"/* THIS CODE LINES WILL NOT BE READ BY CADUCEUS\n";
    }

    public bool checkCaduceus(){
      return caduceus;
    }

    /// <summary>A função retorna uma lista de variáveis globais declaradas na função em questão.</summary>
    public ArrayList getGlVar(){
       // The first entry named actualFun wins. When none exists, a fresh empty list is returned,
       // so anything added to it is not kept.
       foreach(Entry entr in Table){
          if(entr.name == actualFun){
             return entr.glVars;
          }
       }
       return new ArrayList();
    }

    /// <summary>A função adiciona uma variável global a lista de variáveis globais declaradas na função em questão.</summary>
    public void addGlVar(String name1){
       foreach(Entry entr in Table){
          if(entr.name == actualFun){
             entr.glVars.Add(name1);
          }
       }
    }

    /// <summary>Retorna todas as variáveis globais que o programador definiu na declaração de uma função (com os tipos), a variável name colocada na chamada da função, e as variáveis globais que não foram colocadas na chamada, depois de dado por default.</summary>
    /// <param name="name1">O nome da função.</param>
    /// <param name="arg">Argumentos passados na chamada da função inicial (sem tipo).</param>
    public String getArgDecl(String name1, String arg){
       //retorna os nomes das variáveis glVars é uma arrayList de todas as variáveis que são globais no programa e que foram declaradas na função name com os tipos
       ArrayList glVars = getGlVar();
       //glArgs recebe todas as variáveis que foram declaradas com os tipos na declaração da função em questão ( com os tipos).
       foreach(Entry entr in Table){
          // Here the last entry named actualFun wins, whereas getGlVar takes the first.
          if(entr.name == actualFun){
             glVars = entr.glVars;
          }
       }
       
       //Pega as vars que foram passadas como argumento na função e joga para as variáveis glArgs.
       String glArgs = "";
       foreach(String glVar in glVars){
          int type = findType(glVar);
          String cType="";
          // Type codes come from giveType: 4 (Set) is declared as set and 5 (Sequence) as list.
          // Everything else, arrays included, is declared as int.
          switch( type ){
             case 4: cType = "set";  break;
             case 5: cType = "list"; break;
             default: cType = "int"; break;
          }
          // Every global becomes a pointer parameter. For globals {a (Set), n} this builds ", set
          // *a, int *n".
          glArgs = glArgs+", "+cType +" *"+glVar;
       }

       //Tira a virgulinha do início.
       if(arg=="" && glArgs.StartsWith(", ")){
          glArgs = glArgs.Remove(0,2);
       }
       return arg+glArgs;

    }
    
    
    /// <summary>
    /// A name counts as visible if an entry has the same level, its negation, or is a subprogram.
    /// Failing that, it is visible if it is already in the current function's global list.
    /// Otherwise it is added to that list.
    /// </summary>
    public void CheckVar(string name1, int level1){
       bool exist = false;
       
       // Procura a variável name na tabela, se ela for vizível no escopo atual, então a procura é encerrada e exist = true.
       foreach(Entry entr in Table){
          if(entr.name==name1){
             if(entr.level==level1 || entr.level==-level1 || entr.classO == "subProgram"){
                exist = true;
             }
          }
       }
       
       // Procura a variável name na lista de variáveis globais da função em questão, se ela for uma variável global declarada na função em questão, então exist = true.
       if(!exist){
          ArrayList gl = getGlVar();
          foreach(String gl1 in gl){
             if(gl1 == name1){
                exist = true;
             }
          }
       }
       
       // Adiciona a variável name à listagem de variáveis globais, se ela já não estiver lá e se ela não exist na tabela.
       if(!exist){
          addGlVar(name1);
       }
       
       /** Ou seja, todas as variáveis que forem usadas dentro de alguma função e não estiverem visíveis naquele escopo, serão marcadas como globais.
       * E depois, dão output como ponteiros.
      **/
    }
    
    Parser parser;
    public void SetActFun(String val){ actualFun = val;}
    public String GetActFun(){return actualFun;}
    /// <summary>
    /// Inside a function, a name from its global list is a pointer parameter, so it is written as
    /// "(*x)". Arrays stay bare so that indexing works on the pointer directly.
    /// </summary>
    public String GetCorrectName(String name1){
       ArrayList gl = getGlVar();
       foreach(String gl1 in gl){
          if(gl1 == name1){
             if(findType(name1)==3)
                return name1;
             else
                return "(*"+ name1 +")";
          }
       }
       return name1;
    }
    
    /** A função serve para percorrer os argumentos e colocar os tipos caso seja necessário. **/
    public String GetCorrectArg(String name1, String args, int level){
       ArrayList glVars = new ArrayList();
       String glArgs = "";
       
       //Se for chamada dentro da própria função, adiciona os argumentos a Arg Declarations, e coloca substitui os argumentos por strings já usadas anteriormente.
       if(GetActFun()==name1 && !substituting){
          argDeclarations.Add(args);
          // The count is taken after the Add, so markers are numbered from 1. This matches count =
          // 1 in substArg. For example, the third stored call returns
          // "||*SUBSTITUTE*||3||*SUBSTITUTE*||".
          return strSubstArgs+argDeclarations.Count+strSubstArgs;
       }

       //Na chamada da função normal, recebe todas as variáveis declaradas, e substitui os nomes pelos nomes com tipos.
       foreach(Entry entr in Table){
          if(entr.name == name1)
             glVars = entr.glVars;
       }
       foreach(String glVar in glVars){
          // Each global of the callee is also checked in the caller. One that the caller cannot
          // see becomes a global of the caller too, so pointers are passed up the whole call
          // chain.
          CheckVar(glVar, level);
          // Arrays are passed by name and everything else by address. For globals {v (array), n}
          // and args "3", the result is "3, v, &n", or "3, v, &(*n)" when n is already a pointer
          // in the caller.
          if(findType(glVar)==3)
             glArgs = glArgs+", "+GetCorrectName(glVar);
          else
             glArgs = glArgs+", &"+GetCorrectName(glVar);
       }
       if(args=="" && glArgs.StartsWith(", ")){
          glArgs = glArgs.Remove(0,2);
       }
       return args+glArgs; /// Retorna os argumentos já substituídos com a devida alteração. (saem com os tipos)
    }
    
    
    /** A função substitui os argumentos colocados anteriormente na variável outr_local e substitui pelos argumentos que estão na argDeclarations. **/
    public String substArg(String sub, String name1, int level){
       String arg = "";
       int count = 1;
       if(argDeclarations.Count>0 && name1 != GetActFun()){
          String caller = GetActFun();
          SetActFun(name1); //as chamadas estão no corpo de name1: as suas variáveis globais são os seus ponteiros
          // While this flag is set, GetCorrectArg expands the calls to name1 instead of storing
          // them again as new markers.
          substituting = true;
          //substitui os argumentos colocados anteriormente com os argumentos guardados na ArrayList argDeclarations
          foreach(String arg1 in argDeclarations){
             arg = GetCorrectArg(name1, arg1, level);
             sub = sub.Replace(strSubstArgs+count+strSubstArgs, arg);
             count++;
          }
          substituting = false;
          SetActFun(caller);
          argDeclarations.Clear();
       }
       return sub;
    }
    
    // --------------- COMMENTS -------------------
    public String GetComments(){
       String out_put = "";
       foreach(String s1 in comments){
          if(s1.StartsWith("//"))
          out_put = out_put+PrintIdent()+s1;
          else{
             String multiLine = "";
             String[] s2 = s1.Split(new char[]{'\n'});
             for(int i=0;i<s2.LongLength;i++){
                multiLine = multiLine +PrintIdent()+ s2[i].Trim()+"\n";
             }
             out_put = out_put+multiLine;
          }
       }
       
       comments.Clear();
       return out_put;
    }

    public void AddComments(String com){
       // "--" comments are rewritten with a "//" opener.
       if(com.StartsWith("--")){
          com = com.Remove(0,2);
          com = com.Insert(0,"//");
       }
       comments.Add(com);
    }
    //--------------- INDENTADOR -------------------------
    public int GetCurIdent(){return stat_identation;}
    public void SetCurIdent(int n){stat_identation = n;}
    public String PrintIdent(){return genCode.PrintIdent(stat_identation);}
    public void IncIdent(){stat_identation++;}
    public void DecIdent(){stat_identation--;}
    public void DecIdent(int n){ for(;n>0;n--){ stat_identation--; }}

    //--------------- ESCOPO ----------------------
    public int localF=0;
    public int offset;
    
    public void OpenScope(){
       localF = 0;
    }

    /// <summary>
    /// Non-subprogram entries at level ±level1 are closed. With nothing shadowed, the entry is
    /// removed and i is stepped back so that the next entry is not skipped. Otherwise the shadowed
    /// entry is put back in the same slot. Subprograms stay callable.
    /// </summary>
    public void CloseScope(int level1){
       for(int i=0; i<Table.Count; i++){
          Entry entr= (Entry)Table[i];
          if(entr.level == level1 || entr.level==-level1){ //Se a próxima variável pertence ao escopo que será fechado.
             if(entr.classO!="subProgram"){
                if(entr.next==null){ //se não existe nenhuma duplicata
                   Table.RemoveAt(i);
                   i--;
                }else if(entr.classO != "subProgram"){ //se a variavel está sendo duplicada (é definida posteriormente também)
                   entr = entr.next;
                   Table[i] = entr;
                }
             }
          }
       }
    }
    //-------------- TABLE MANAGE
    public void InicEnv(){
       // The four built-in types fill the first four slots in this order. IndexOf and IndexVar
       // begin their search at index 3.
       Entry Int  = new Entry("Integer", "Type", "Atom",  1,  0, 0, null, 0, null);
       Entry Bool = new Entry("Boolean", "Type", "Atom",  1,  0, 0, null, 0, null);
       Entry set  = new Entry("Set",     "Type","Set",    1, 0, 0, null, 0, null);
       Entry sequence  = new Entry("Sequence", "Type","Sequence",    1, 0, 0, null, 0, null);
       Table.Add(Int);
       Table.Add(Bool);
       Table.Add(set);
       Table.Add(sequence);      
    }
    
    public void Expect(int type, int type1){
       if(type != type1){
          parser.SemErr("Expected type was '"+giveName(type)+"'");
       }
    }
    
    /// <summary>
    /// A subprogram declared at level L may be called only from level L or L-1. Calling a
    /// non-subprogram ends the process with exit code 0 after reporting it. When dim is an
    /// ArrayList, only the empty-parentheses case (arg == 1) is checked.
    /// </summary>
    public void ValidCall(String name,int level,int arg){
       foreach(Entry entr in Table){
          if(entr.name.Equals(name)){
             if(!(entr.classO.Equals("subProgram"))){
                parser.SemErr("Bad call! '"+name+"' isn't a subprogram!");
                Environment.Exit(0);
             }else if(entr.dim.GetType().Name.Equals("ArrayList")){
                if(arg==1 && ((ArrayList)entr.dim).Count>0)  //se for colocado parenteses vazios
                parser.SemErr("Bad call! Missing arguments in '"+name+"!'");
             }else if(getLevel(name)!=level+1 && getLevel(name)!=level){
                parser.SemErr("Bad call! '"+name+"' couldn't called on this level!");
                Environment.Exit(0);
             }
          }
       }
    }
    
    public String LookUp(int level1){
       string initVars = "";
       foreach(Entry entr in Table){
          if(entr.classO.Equals("var") && entr.level == level1){
             initVars += entr.asLocal(entr.memAdress);
          }
       }
       return initVars;
    }
   
    /// <summary>
    /// The last matching entry wins, and an unknown name gives type 0.
    /// </summary>
    public int findType(string name1){
       string _type="";
       foreach(Entry entr in Table){
          if(entr.name.Equals(name1))
             _type = entr.type;
       }
       return giveType(_type);
    }

    public int getSizeTable(){
       return Table.Count;
    }


    public int getSizeType(int type){
       string _type = giveName(type);
       foreach(Entry entr in Table){
          if(entr.name.Equals(_type))
            return entr.size;
       }
       return 0;
    }

    public int getSizeType(string type){
       foreach(Entry entr in Table){
          if(entr.name.Equals(type))
            return entr.size;
       }
       return 0;
    }
    
    public int findSize(string name1){
       int size = 0;
       foreach(Entry entr in Table){
          if(entr.name.Equals(name1))
            size = entr.size;
       }
       return size;
    }
   
    /// <summary>
    /// The first match wins. A missing name gives 0, the same as the global level.
    /// </summary>
    public int getLevel(string name1){
       foreach(Entry entr in Table){
          if(entr.name.Equals(name1))
             return entr.level;
       }
       return 0;
    }
    
    public int getMemAdress(string name1){
       foreach(Entry entr in Table){
          if(entr.name.Equals(name1))
             return entr.memAdress;
       }
       return 0;
    }
   
    /// <summary>
    /// Scans from the end for the last nonzero address. It gives 0 when there is none.
    /// </summary>
    public int getMemAdress(){
       int size = Table.Count-1;
       for(int i=size; i>=0; i--){
          Entry entr = (Entry)Table[i];
          if(entr.memAdress != 0)
             return entr.memAdress;
       }
       return 0;
    }

    public object getValue(string name1){
      foreach(Entry entr in Table){
        if(entr.name.Equals(name1))
           return entr.initValues;
      }
      return null;
    }

    /// <summary>
    /// An exact name wins. Otherwise the last entry whose name is a prefix of name1 supplies the
    /// class, so "SetA" takes the class of "Set".
    /// </summary>
    public string getClass(string name1){
      string out_put="";

      foreach(Entry entr in Table){
        if(entr.name.Equals(name1))
           return entr.classO;
      }
      
      foreach(Entry entr in Table){
        if(name1.StartsWith(entr.name))
           out_put = entr.classO;
      }
      return out_put;
    }
    
    public void Compatible(int nParam, int type, String name1){
       ArrayList argTypes = returnArgs(name1);
       if(argTypes != null){
          // nParam must be below the number of declared parameter types.
          string argType = (string)argTypes[nParam];
          foreach(Entry entr in Table){
             // The mismatch is reported only when the declared type name is itself an entry in the
             // table.
             if(entr.name.Equals(argType) && giveType(argType)!=type)
                parser.SemErr("Parameter type mismatch!");
          }
       }
    }
    
    public object defaultObj(string type){
       foreach(Entry entr in Table){
          if(entr.name.Equals(type))
             return entr.initValues; 
       }
       return null;
    }
   
    public ArrayList returnDim(string name1){
       foreach(Entry entr in Table){
          if(entr.name.Equals(name1))
             return (ArrayList)entr.dim;
       }
       return null;
    }

    public ArrayList returnArgs(string name1){
       foreach(Entry entr in Table){
          if(entr.name.Equals(name1))
             return (ArrayList)entr.numArgs;
       }
       return null;
    }
    
    public int nParam(string name1){
      ArrayList argTypes = returnArgs(name1);
      if(argTypes != null)
         return argTypes.Count;
      return 0;
    }
    
    public void newVar(string name, int level){
       int mem = getMemAdress();
       // Helper variables take the address one past the last nonzero address in the table.
       Entry entr = new Entry(name, "var", "integer", 1, (1+mem), 0, null, level, null);
       Table.Add(entr);
    }
    
	 /** Adiciona o Subprograma à tabela **/
    public void AddEntryFun(string name, int size, int level, string typeStr, object obj){
       // The current dimensions2 list is stored by reference. initDimensions2 has to replace it
       // before the next signature is collected, or the two subprograms would share one list.
       Entry entr = new Entry(name, "subProgram", typeStr, size, 0, 0, obj, level, null);
       entr.numArgs = dimensions2;
       entr.glVars = new ArrayList();
       Table.Add(entr);
    }

	 /** Adiciona a variáveis auxiliares na tabela, antes do resto da declaração da linha do array com colchetes. **/
    public void AddLineTable(int num, int size, object dim){
       ArrayList defaultValues = new ArrayList();
       for(int i=0; i<size; i++)
          defaultValues.Add(0);
       
       Entry entr = new Entry("Array_"+num, "Type", "Array",   size, 0, defaultValues, dim, 0, null);
       Table.Add(entr);
    }
    
    /// <summary>
    /// A name already present at another level is shadowed. The new entry keeps the old one in
    /// next, is moved to the end of the table, and takes the next localF slot. The same name at the
    /// same level is reported, and the loop carries on.
    /// </summary>
    public void AddEntry(string name1, int level){
       for(int s=0; s<Table.Count; s++){  
          Entry entr1 = (Entry)Table[s]; //Se a variávelt estava antes na tabela
          if(entr1.name.Equals(name1) && entr1.level != level){ //Se o level é diferente (Na função a variável foi redefinida/corrompida)
             Entry entr = new Entry();
             entr.name      = name1;
             entr.classO    = "var";
             entr.type      = "";
             entr.size      = 1;
             entr.memAdress = localF; //memAdress é relativo ao escopo atual
             entr.initValues= 0; //valor initvalues é o valor default da variável no escopo atual (pode ser modificado no escopo abaixo!!)
             entr.level     = level;
             entr.next      = entr1; //Envia a variavel antiga para um Stack de variáveis
             Table.RemoveAt(s); Table.Add(entr); //Mudança do valor da variável na tabela (depois que ela é redefinida, ela sai de uma stack); no fim, com as outras da sua linha
             localF++;
             return;
          }else if(entr1.name.Equals(name1) && entr1.level == level){
             parser.SemErr("Variable "+name1+" already defined!");
          }
       }
       Entry entr2;
       if(level==0)
          entr2= new Entry(name1, "var", "", 1, 0, 0, null, level, null);
       else{
          entr2 = new Entry(name1, "var", "", 1, localF, 0, null, level, null);
          localF++;
       }
       Table.Add(entr2);
    }

    
    /// <summary>
    /// Unlike the untyped overload, a shadowing entry here replaces the old one in place. Arrays
    /// get a list of zeros as long as the type's size. Sets get an empty list, and other types get
    /// 0.
    /// </summary>
    public void AddEntry(string name1, int type, string typeStr, int level1, object obj){
       int size = getSizeType(typeStr);
       ArrayList defaultValues = new ArrayList();
       if(type==3){
          for(int i=0; i<size; i++)
             defaultValues.Add(0);
       }
	   
       for(int s=0; s<Table.Count; s++){
          Entry entr1 = (Entry)Table[s]; //Se a variávelt estava antes na tabela
          if(entr1.name.Equals(name1) && entr1.level != level1){ //Se o level é diferente (Na função a variável foi redefinida/corrompida)
             Entry entr = new Entry();
             entr.name      = name1;
             entr.classO    = "var";
             entr.type      = typeStr;
             entr.size      = size;
             entr.memAdress = local;
             if(type==3 || type==4)
                entr.initValues = defaultValues;
             else
                entr.initValues = 0;
             entr.dim       = obj;
             entr.level     = level1;
             entr.next      = entr1; //Envia a variavel antiga para um Stack de variáveis
             Table[s] = entr; //Mudança do valor da variável na tabela (depois que ela é redefinida, ela sai de uma stack)
             // Addresses grow downward from local = -1. With sizes 1 then 9, the first variable
             // gets -1 and the next gets -2, which leaves local at -11.
             local -= size;
             return;
          }else if(entr1.name.Equals(name1) && entr1.level == level1){
             parser.SemErr("Variable "+name1+" already defined!");
          }
       }
       Entry entr2;
       if(type==3 || type==4)
          entr2 = new Entry(name1, "var", typeStr, size, local, defaultValues, obj, level1, null);
       else
          entr2 = new Entry(name1, "var", typeStr, size, local, 0, obj, level1, null);
       Table.Add(entr2);
       local -= size;
    }
    
    /// <summary>
    /// The parameter is unused. Every entry named in args gets an address of minus its own size.
    /// </summary>
    public void UpdateEntry(String name){
       for(int i=args.Count-1; i>=0; i--){
          String arg = (String)args[i];

          foreach(Entry entr in Table){
             if(entr.name == arg){
                entr.memAdress = -entr.size;
             }
          }
       }
    }

    public void UpdateEntry(string name1, int type, object obj){
       foreach(Entry entr in Table){
          if(entr.name.Equals(name1)){
             entr.initValues = obj;
             entr.type = giveName(type);
          }
       }
    }
    
    public void UpdateEntry(string name1, string code){
       foreach(Entry entr in Table){
          if(entr.name.Equals(name1))
             entr.initCode = code;
       }
    }
    
    /// <summary>
    /// Applies a line's type to the entries in [init, endT). Level-0 entries get the last nonzero
    /// address plus their size, which IndexOf later undoes. Types and sets keep their size and
    /// address.
    /// </summary>
    public void UpdateEntry(int type, string typeStr, int init, int endT){
       for(int s=init; s<endT; s++){
          Entry entr = (Entry)Table[s];
		    int mem = getMemAdress(); //A Menor ou posição na memória livre 
          int size = getSizeType(typeStr); 
          // initValues must be non-null here. Its runtime class tells an uninitialised array
          // (Int32) from one that has an initializer list.
          string classe = entr.initValues.GetType().Name; //A classe é ArrayList até quando não é subprograma!!
          if(!entr.classO.Equals("Type") && !entr.classO.Equals("subProgram")){
             entr.type = typeStr;
             if(type != 4){
                entr.size = size;
                if(entr.level==0)
                   entr.memAdress = mem+size; 
             }
             switch(type){
                case 3://array
                   if(!classe.Equals("Int32")){ //Se o array for inicializado (I=0), se não for ele ignora que tem algo não inicializado
                      entr.initValues = correctInit();
                   }else//Se for um array ainda não inicializado, ele inicializa com o valor default do array.
                      entr.initValues = defaultObj(typeStr);
                   entr.dim = dimensions;
                   break;
                case 4://Set
                   
                   break;
                case 5://Sequence
                   
                   break;
             }   
          }
       }
       
       // This pass covers the whole table, not only the range. Every untyped var takes typeStr,
       // and every null initial value takes the type's default.
       foreach(Entry entr in Table){
          if(entr.type.Equals("") && entr.classO.Equals("var")){
             entr.type = typeStr;
          }
          if(entr.initValues == null)
             entr.initValues = defaultObj(typeStr);
       }
    }

    //----------------------- DIMENSIONS!------------------------------

    public ArrayList dimensions = new ArrayList();
    public ArrayList dimensions2 = new ArrayList();

    public void initDimensions(){
       dimensions = new System.Collections.ArrayList();
    }

    public void AddDimension(int num){
       dimensions.Add(num);
    }

    public ArrayList returnDimensions(){
       return dimensions;
    }

    public void initDimensions2(){
       dimensions2 = new System.Collections.ArrayList();
    }

    public void AddDimension2(string type){
       dimensions2.Add(type);
    }

    public ArrayList returnDimensions2(){
       return dimensions2;
    }

    public int sizeDimensions(string name1){
       int size = 0;
       foreach(Entry entr in Table){
          if(entr.name.Equals(name1) && entr.numArgs != null){
             for(int i=0; i<((ArrayList)entr.numArgs).Count; i++){
                string type = (string)((ArrayList)entr.numArgs)[i];
                size = size + getSizeType(type);
             }
          }
       }
       return size;
    }
    
    //-------------------- ARGS ------------------------
    
    public ArrayList args = new ArrayList();

    public void initArgs(){
      args = new System.Collections.ArrayList();
    }

    public void AddArg(string name){
      args.Add(name);
    }
    
    //-------------------- INIT ARRAY ------------------
    
    public ArrayList initArray = new ArrayList();
    
    public void newInitArray(){
       initArray = new System.Collections.ArrayList();
    }
    
    public void AddArray(object obj){
       initArray.Add(obj);
    }
    
    public ArrayList returnInitArray(){
       return initArray;
    }
    
    //---------------- VALIDA CHAVES ------------------
    public ArrayList braces = new ArrayList();
    
    public void newBraces(){
       braces = new System.Collections.ArrayList();
    }
    
    public void AddNumBraces(object obj){
       braces.Add((int)obj);
    }
    
    /// <summary>
    /// Every recorded brace count must equal the element count of obj. The first mismatch is
    /// reported, and the method returns false.
    /// </summary>
    public bool validateBraces(object obj){
       int counter =((ArrayList)obj).Count;
       foreach(int braces1 in braces){
          if(braces1 != counter){
             parser.SemErr("Array is not correctly initialized!");
             return false;
          }
       }
       return true;
    }
    
    //------------------ ONE DIM ------------------
    public ArrayList oneDim = new ArrayList();
    
    public void newOneDim(){
      oneDim = new ArrayList();
    }
    
    public void AddOneDim(object obj){
      oneDim.Add(obj);
    }
    
    /// <summary>
    /// An initializer with no lines is wrapped as a single line, so that it is handled like the
    /// rows of a matrix.
    /// </summary>
    public ArrayList isVector(){
      if(lineArray.Count==0)
         AddLine(oneDim);
      return lineArray;
    }
    
    //--------------- INIT LINE ARRAY ---------------
    
    public ArrayList lineArray = new ArrayList();
   
    public void newLine(){
       lineArray = new System.Collections.ArrayList();
    }
    
    public void AddLine(object obj){
       lineArray.Add(obj);
    }
    
    public ArrayList returnLineArray(){
       return lineArray;
    }
    //--------------- INDEXES ---------------
    public ArrayList indexes = new ArrayList();
    
    public void initIndexes(){
      indexes = new ArrayList();
    }
    
    public void AddIndex(int ind){
      indexes.Add(ind);
    }
    
    public ArrayList returnIndexes(){
      return indexes;
    }
    
    /// <summary>
    /// For an array this is the product of all dimensions, so [3][4] gives "12".
    /// </summary>
    public string Length(string name){
      if(findType(name)==3){ // se o tipo é array, devolve o tamanho global do array.
         return product(returnDim(name), 0).ToString();
      } // se não é array, então é conjunto a variável possui código próprio para devolver tamanho.
      return genCode.LengthSequence(name);
    }
    
    //----------------- CORRECT ARRAY INIT ------------
    public ArrayList correctInit(){
    	ArrayList aux = new ArrayList();
    	int l = dimensions.Count-1;
    	int col = (int)dimensions[l]; //Última dimensão (Ex.: 3x3, pega o 3)
       int lin = (int)dimensions[0]; //Primeira dimensão (Ex.: 3x3, pega outro 3)
       // The product starts at index 1, so a one-dimensional array gives 1 here and no block
       // padding happens.
       int size = product(dimensions, 1); //size é o tamanho do 2 pro fim de dimensions.
       int valido = 0;
       for(int i=0; i<lineArray.Count; i++){
          ArrayList array = (ArrayList)lineArray[i];
          for(int j=0; j<array.Count; j++){
             ArrayList array2 = (ArrayList)array[j];
             for(int k=0; k<array2.Count; k++){
                aux.Add((int)array2[k]);
                valido++;
             }
             for(int k=array2.Count;k<col; k++){
                valido++;
                aux.Add(0);
             }
          }
          for(int j=valido; j<size; j++)
             aux.Add(0);
          valido = 0;
       }
       if(l!=0){
          for(int i=lineArray.Count; i<lin; i++){
             for(int j=0; j<size; j++)
                aux.Add(0);
          }
       }
    	return aux;
    }
    
  	 //------------------ VALIDA INDEX -------------
    public void validateIndex(string name, int count){
      ArrayList _dim = returnDim(name);
      if(_dim != null){
         // The number of indexes must equal the number of dimensions exactly.
         if(count < _dim.Count || count > _dim.Count)
            parser.SemErr("Number of indexes on array '"+name+"' must be equal at max size of array!");
      }
    }
    //---------------- VALIDA ARRAY ---------------
    public void validateArray(object dim1){
       ArrayList dims = (ArrayList)dim1;
       int size  = (int)dims[0];
       int size2 = (int)dims[dims.Count-1];
       if(lineArray.Count > size){
          parser.SemErr("Array isn't correctly initialized!");
       }else{
          for(int i=0; i<lineArray.Count; i++){
             ArrayList line = (ArrayList)lineArray[i];
             if(line.Count > product(dims, 0)){
                parser.SemErr("Array isn't correctly initialized!");
             }
             for(int j=0; j<line.Count; j++){
                ArrayList row = (ArrayList)line[j];
                if(row.Count > size2){
                   parser.SemErr("Array isn't correctly initialized!");
                }
             }
          }
       }
    }
    //---------------------------------------
    
    public string calculateStep(string name, int num){
      string calculate = "";
      ArrayList dim2 = returnDim(name);
      int i = product(dim2, num);
      calculate = genCode.Pushi(i) + genCode.Mul();
      return calculate;
    }
    
    /// <summary>
    /// An empty list, or a start index at or past the end, gives 1.
    /// </summary>
    public int product(ArrayList dim, int i){
      int prod = 1;
      if(i < dim.Count){
         for(int j=i; j<dim.Count; j++){
           prod *= (int)dim[j];
         }
      }
      return prod;
    }
    
    public string printTable(int initT,int endT){
       string out_put = "";
       for(int i=initT; i<endT; i++){
          Entry entr = (Entry)Table[i];
          if(entr.classO.Equals("var"))
             out_put = out_put+""+entr;
       }
       return out_put;
    }

    /// <summary>
    /// The type is taken from the last entry of the range, whether or not it is a var. Table[initT]
    /// must exist even when the range is empty.
    /// </summary>
    public string declLine(int initT, int endT, int level){
       ArrayList varDecl = new ArrayList();
       Entry entr = (Entry)Table[initT];
       for(int s=initT; s<endT; s++){
          entr = (Entry)Table[s];
          if(entr.classO.Equals("var")){
             varDecl.Add(entr.name);
          }
       }
       int type = giveType(entr.type);
       
       return declLineArray(varDecl, type, level);
    }

    /// <summary>
    /// Builds one declaration line for all names of a line. For a set it also emits a helper
    /// element array first, as in 'sElem liss0[] = {"a","b"};' followed by 'set s = newSet(liss0,
    /// 2)'.
    /// </summary>
    public string declLineArray(ArrayList VarDecl, int type, int level){
       string out_put=PrintIdent(), indent=PrintIdent(), out_put2="", int_str_seq="", int_str_seq_anon="";
       bool firstArray = true;
       ArrayList dims;
       string zeroInit;
       int_str_seq = PrintIdent();
       int_str_seq_anon = PrintIdent();
       if(VarDecl.Count>0){

          switch(type){
             case 1: out_put = out_put + "int ";  break;
             case 2: out_put = out_put + "int ";  break;
             case 3: out_put = out_put + "int ";  break;
             case 4: int_str_seq = int_str_seq+"sElem "; out_put = out_put+"set ";  break;
             case 5: int_str_seq = int_str_seq+"elem "; out_put = out_put+"list "; break;
             case 6: break; //subProgram, não decl
             default: out_put = out_put + "int "; break;
          }
          int_str_seq_anon = int_str_seq;
          foreach(string VarDecl1 in VarDecl){
             for(int a=0; a<Table.Count; a++){
                Entry entr = (Entry)Table[a];
                if(entr.name == VarDecl1 && entr.classO.Equals("var")){
                   switch(type){
                      case 1:
                         out_put = out_put + entr.name +" = ";
                         if(entr.initCode != ""){
                            out_put = out_put + entr.initCode;
                         }else{
                            out_put += "0";
                         }
                         out_put += ", ";
                         break;
                      case 2:
                         out_put = out_put + entr.name +" = ";
                         if(entr.initCode != ""){
                            out_put = out_put + entr.initCode;
                         }else{
                            out_put += "0";
                         }
                         out_put += ", ";
                         break;
                      case 3:
                         // The dimension suffix is built from the first array only and is reused
                         // for every array on the line.
                         if(firstArray){
                            foreach(int d in returnDim(entr.name)){
                               out_put2= out_put2+"["+d+"]";
                            }
                            firstArray = false;
                         }
                         out_put = out_put + entr.name+ out_put2 +" = ";
                         if(entr.initCode != ""){
                            out_put = out_put + entr.initCode;
                         }else{
                            zeroInit = "0";
                            dims = returnDim(entr.name);
                            // Braces are nested once per dimension, so two dimensions give
                            // "{{0}}".
                            for(int c=0; c<dims.Count; c++){
                               zeroInit = "{"+zeroInit+"}";
                            }
                            out_put = out_put + zeroInit;
                         }
                         out_put += ", ";
                         break;
                      case 4:
                         if(entr.initValues.GetType().Name.Equals("ArrayList")){
                            ArrayList vars = (ArrayList)entr.initValues;
                            String name1 = genVar();
                            newVar(name1, level);
                            int_str_seq = int_str_seq+name1+"[] = {";
                            out_put = out_put+entr.name+" = newSet("+name1+", "+vars.Count+"), ";
                            foreach(String v in vars){
                               String v1=v.Trim();
                               int_str_seq = int_str_seq+"\""+v1+"\",";
                            }
                            int_str_seq = int_str_seq.Remove(int_str_seq.LastIndexOf(','), 1) + "}, ";
                         }else{
                            out_put = out_put+entr.name+" = NULL, ";
                         }
                         break;
                      case 5:
                         if(entr.initValues.GetType().Name.Equals("ArrayList")){
                            ArrayList vars = (ArrayList)entr.initValues;
                            String name1 = genVar();
                            newVar(name1, level);
                            int_str_seq = int_str_seq + name1 + "[] = {";
                            out_put = out_put+entr.name+" = newInitList("+name1+", "+vars.Count+"), ";
                            foreach(int v in vars){
                               int_str_seq = int_str_seq+v+", ";
                            }
                            int_str_seq = int_str_seq.Remove(int_str_seq.LastIndexOf(','), 2) + "}, ";
                         }else{
                            out_put = out_put+entr.name+" = newList(), ";
                         }
                         break;
                      case 6: break; /// subProgram
                      default:
                         out_put = out_put + entr.name+" = ";
                         if(entr.initCode != null){
                            out_put = out_put + entr.initCode;
                         }else{
                            out_put += "0";
                         }
                         out_put += ", ";
                         break;
                   }
                
                }
             }
          }
       }
       // Helper array declarations are prepended only when something was appended beyond the
       // indent and element-type prefix.
       if(type==5 || type==4)
          if(int_str_seq!=int_str_seq_anon){
             int_str_seq = int_str_seq.Remove(int_str_seq.LastIndexOf(','), 2) + ";\n";
             out_put = int_str_seq + out_put;
          }
       // Drops the trailing ", " unless nothing beyond the indent was written.
       if(out_put!=indent)
          out_put = out_put.Remove(out_put.LastIndexOf(','), 2);
       return out_put;
    }

	 /** Lista de Elementos de um array de conjunto **/
    public ArrayList list = new ArrayList();

    public void initList(){
       list = new ArrayList();
    }
    
    public void addList(int num){
       list.Add(num);
    }
    
    public ArrayList returnList(){
       return list;
    }

//----------------- VERIFICA COMPATIBILIDADE ENTRE TIPOS --------------------
    public void errorsType(int type1, int init, int endT){
      for(int s=init; s<endT; s++){
         Entry entr = (Entry)Table[s];
         int type = giveType(entr.type);
         if(type!=0 && type1!=type)
            parser.SemErr("Error: the variable "+entr.name+" is not correctly initiliazed!");
      }
    }

    
    /*-------UTILS-------*/
    public String giveName(int expect){
       String out_put = "";
       switch(expect){
          case 1: out_put = "Boolean"; break;
          case 2: out_put = "Integer";  break;
          case 3: out_put = "Array";   break;
          case 4: out_put = "Set"; break;
          case 5: out_put = "Sequence"; break;
          default: out_put = "Unknown"; break;
       }
       return out_put;
    }
    
    /// <summary>
    /// Any name beginning with "Array", such as the "Array_n" entries from AddLineTable, maps to 3.
    /// Unknown names, including "", map to 0. For codes 1 to 5 this is the inverse of giveName.
    /// </summary>
    public int giveType(String type){
       if(type.StartsWith("Array")){
          type="Array";
       }
       int num_type;
       switch(type){
          case "Boolean":num_type = 1; break;
          case "Integer": num_type = 2; break;
          case "Array": num_type = 3; break;
          case "Set": num_type = 4; break;
          case "Sequence": num_type = 5; break;
          case "subProgram": num_type = 6; break;
          default: num_type = 0; break;
       }
       return num_type;
    }
    
    public String Operator(String op){
       String out_put = "";
       switch(op){
          case "MUL":   out_put = " * ";   break;
          case "DIV":   out_put = " / ";   break;
          case "ADD":   out_put = " + ";   break;
          case "SUB":   out_put = " - ";   break;
          case "OR":    out_put = " || ";  break;
          case "AND":   out_put = " && ";  break;
          case "EQUAL": out_put = " == ";  break;
          case "NOT":   out_put = " != ";  break;
          case "INF":   out_put = " < ";   break;
          case "INFEQ": out_put =" <= ";   break;
          case "SUP":   out_put =" > ";    break;
          case "SUPEQ": out_put =" >= ";   break;
          case "<<":    out_put =" << ";   break;
          case "++":    out_put =" ++ ";   break;
          case "**":    out_put =" ** ";   break;
          default: break;
       }
       return out_put;
    }
    
    /** Após a soma do tamanho das variáveis! O Memadress é a posição do fim para o começo, qndo level==0 é retornado memadress+size! (Explicação por causa da comparação de level1==0 ==> subtração do tamanho da variável que fica na tabela) **/
    public int IndexOf(String name1){
       for(int i=3; i<Table.Count; i++){
          Entry entr = (Entry)Table[i];
          if(entr.name.Equals(name1)){
             if(entr.level==0)
                return entr.memAdress-entr.size;
             return entr.memAdress;
          }
       }
       return 0;
    }
    
    public int IndexVar(String name1){
       for(int i=3; i<Table.Count; i++){
          Entry entr = (Entry)Table[i];
          if(entr.name.Equals(name1)){
             return i;
          }
       }
       return 0;
    }
    
    /** Coloca a saida da linha do print de acordo com o tipo daquela variável **/
    public String print(String name, int level){
       int type = findType(name);
       String name_new = GetCorrectName(name);
       // Names starting with "tail" are always printed as sequences.
       if(name.StartsWith("tail"))
          type = 5;
       string out_put = "";
       switch(type){
          case 3: //array
             ArrayList dim = returnDim(name);
             out_put = printArray(name_new, dim, level);
            break;

          case 4: //conjunto
            out_put = PrintIdent()+genCode.printSet(name_new); 
            break;
             
          case 1: //Boolean
            out_put = PrintIdent()+genCode.printBoolean(name_new); 
            break;
         
          case 5: //sequencia
            out_put = PrintIdent()+genCode.printSequence(name_new); 
            break;            
          default: //inteiro, entre outros
            out_put = PrintIdent()+genCode.printDefaultValue(name_new); 
            break;
       }
       return out_put;
    }
    
    /** Verifica se alguma entrada da Symbol Table tem o nome dado **/
    public bool varExists(String var){
       foreach(Entry entr in Table){
          if(entr.name.Equals(var))
             return true;
       }
       return false;
    }
    
    /** Criar um STRING que não foi definido pelo usuario **/
    public String genVar(){
       int teste = 0;
       String var;
       do{
          var = "liss"+teste;
          teste++;
       }while(varExists(var));
       return var;
    }
    
    /** Faz o print de um array **/
    public String printArray(String name, ArrayList size, int level){
       int contF = 0;
       string out_put = PrintIdent();
       string out_put2 = "";
       string allForOne = "";
       out_put = out_put + "printf(\"[\");\n";
       foreach(int size1 in size){
          out_put = out_put+PrintIdent();
          string var = genVar();
          newVar(var, level);
          out_put = out_put +"for("+var+"=0; "+var+"<"+size1+"; "+var+"++)\n";
          out_put2 = out_put2 + "["+var+"]";
          allForOne = allForOne + var+"=="+(size1-1)+" && ";
          IncIdent();
          contF++;
       }
       allForOne = allForOne.Remove(allForOne.Length-4, 4);
       DecIdent();
       out_put = out_put + PrintIdent() +"{\n";
       IncIdent();
       out_put = out_put + PrintIdent() +"if ("+allForOne+")\n";
       IncIdent();
       out_put = out_put + PrintIdent() + "printf(\"%d\", "+name+out_put2+");\n";
       DecIdent();
       out_put = out_put + PrintIdent() + "else\n";
       IncIdent();
       out_put = out_put + PrintIdent() + "printf(\"%d,\", "+name+out_put2+");\n";
       DecIdent();
       DecIdent();
       out_put = out_put + PrintIdent() +"}\n";
       DecIdent(contF-1);
       out_put = out_put + PrintIdent()+"printf(\"]\");\n";
       return out_put;
    }

    /// <summary>
    /// Leaves the "{" open and the indentation raised by one less than the number of dimensions.
    /// The caller closes both.
    /// </summary>
    public String ForEach(String index, String array, int level){
       int contF = 0;
       ArrayList size = returnDim(array);
       string out_put = "";
       string out_put1 = "";
       foreach(int size1 in size){
          string var = genVar();
          newVar(var, level);
          out_put = out_put+PrintIdent();
          // Pending comments are flushed after each loop header, so each one is written only once.
          out_put = out_put +"for("+var+"=0; "+var+"<"+size1+"; "+var+"++)\n"+GetComments();
          out_put1 = out_put1 + "["+var+"]";
          IncIdent();
          contF++;
       }
       DecIdent();
       out_put = out_put + PrintIdent()+"{\n";
       IncIdent();
       out_put = out_put + PrintIdent() + GetCorrectName(index) + " = "+GetCorrectName(array)+out_put1+";\n";
       DecIdent();
       return out_put;
    }
    
    /** DETECTA SE DOIS ARRAYS SÃO IGUAIS**/
    public bool CompareArrayList(ArrayList array1, ArrayList array2){
       int comp = 0;
       if(array1.Count!=array2.Count)
          return false;
       foreach(int d in array1){
          if(!d.Equals(array2[comp++])){
             return false;
          }
       }
       return true;
    }
    
    /// <summary>
    /// name2 may carry an argument list. Only the part before "(" is used to look up its
    /// dimensions. Differing dimensions produce "".
    /// </summary>
    public String AssignArray(String name1, String name2, int level){
       int count = 0;
       string out_put = "";
       string out_put1 = "";
       string name4 = name2.Split(new char[]{'('})[0];
       ArrayList dim1 = returnDim(name1);
       ArrayList dim2 = returnDim(name4);
       if(CompareArrayList(dim1, dim2)){ //tem que ver se são iguais na base de todas as dimensões
          foreach(int size1 in dim1){
             string var = genVar();
             newVar(var, level);
             out_put = out_put+PrintIdent();
             out_put = out_put +"for("+var+"=0; "+var+"<"+size1+"; "+var+"++)\n";
             out_put1 = out_put1 + "["+var+"]";
             IncIdent();
             count++;
          }
          out_put = out_put + PrintIdent() + name1+out_put1+" = "+name2+out_put1;
          DecIdent(count);
       }
       return out_put;
    }
    
    /// <summary>
    /// The directory is created first, and the file is overwritten. An IOException ends the process
    /// with exit code 0.
    /// </summary>
    public void Interpret(String data, String file){
     try {
       System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(file)));
       using (System.IO.StreamWriter fo = new System.IO.StreamWriter(file)){
         fo.Write(data);
         System.Console.WriteLine("Generated code was written in '"+file+"'!");
       }       
     }catch(System.IO.IOException){ System.Console.WriteLine("--- Error accessing file {0}", file); Environment.Exit(0);}
    }

  }
}
